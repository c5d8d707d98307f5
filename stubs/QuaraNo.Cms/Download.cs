/*
 * Stand-in of the CMS's download requests: a file registered under a key, streamed by a later GET.
 */
using System.Collections.Concurrent;

namespace QuaraNo.Cms.Download
{
    public interface iDownloadRequest
    {
        string Key { get; }
        string Filename { get; }
    }

    public class FileDownload : iDownloadRequest
    {
        public FileDownload(CmsSession session, FileInfo file, string filename)
        {
            Session = session;
            File = file;
            Filename = filename;
        }

        public string Key { get; internal set; }
        public string Filename { get; }
        public FileInfo File { get; }
        public CmsSession Session { get; }
    }

    public interface IDownloadRequestHelper
    {
        /// <summary>The request of the key, left in place; null for an unknown key.</summary>
        iDownloadRequest Peek(CmsRequestContext requestContext, string key);
    }

    public class DownloadRequestHelper : IDownloadRequestHelper
    {
        private readonly ConcurrentDictionary<string, iDownloadRequest> _requests = new();

        public iDownloadRequest Add(FileDownload download)
        {
            download.Key = Guid.NewGuid().ToString("N");
            _requests[download.Key] = download;
            return download;
        }

        public iDownloadRequest Peek(CmsRequestContext requestContext, string key)
        {
            return key == null ? null : _requests.GetValueOrDefault(key);
        }
    }
}
