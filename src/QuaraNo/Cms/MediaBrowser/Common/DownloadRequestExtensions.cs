/*
 * Registers a file with the request's DownloadRequestHelper so a controller can hand out a
 * download request that streams it under a chosen name.
 */
using QuaraNo.Cms.Controllers;
using QuaraNo.Cms.Download;

namespace QuaraNo.Cms.MediaBrowser.Common;

/// <summary>
/// Helper methods to simplify DownloadRequest management
/// </summary>
public static class DownloadRequestExtensions
{
    /// <summary>
    /// Add DownloadRequest and return an id to the request instance
    /// </summary>
    /// <param name="controller">Request controller</param>
    /// <param name="file">File to be downloaded</param>
    /// <param name="filename">Name of the downloaded file</param>
    /// <returns>Request Id to stream the file</returns>
    /// <exception cref="ArgumentNullException">Missing download file parameter to select file from media folder</exception>
    public static iDownloadRequest CreateDownloadRequest(this CmsRequestContextControllerBase controller, FileInfo file, string filename)
    {
        // A null file and a file that does not exist on disk are both rejected with
        // ArgumentNullException.
        if (file is not { Exists: true })
        {
            throw new ArgumentNullException();
        }
        var requestContext = controller.RequestContext;
        // FileDownload ties the download to the current session.
        return requestContext.GetService<DownloadRequestHelper>().Add(new FileDownload(requestContext.Session, file, filename));
    }
}
