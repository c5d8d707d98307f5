/*
 * Extension methods let views and helpers turn media records into content URLs, either for the
 * file itself or for a thumbnail, by resolving services from the current request. Each Content
 * overload returns an empty string for a missing record. Otherwise it maps a FileInfo from the
 * media service or MediaHelper through IUrlHelper.Content.
 */
using System.IO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Cms.Entities;
using QuaraNo.Cms.Html;
using QuaraNo.Cms.Media;
using QuaraNo.Cms.Media.Extensions;
using QuaraNo.Cms.Mimetype;
using QuaraNo.Common.Imaging;
using QuaraNo.Common.Mimetypes;

namespace QuaraNo.Cms.MediaBrowser.Common
{
    public static class MediaLibraryExtensions
    {
        /// <summary>
        /// Resolves the service from the current request's container; it throws if the service is
        /// not registered.
        /// </summary>
        public static ICmsMediaLibraryService MediaLibraryService(this IUrlHelper urlHelper)
        {
            return urlHelper.ActionContext.HttpContext.RequestServices.GetRequiredService<ICmsMediaLibraryService>();
        }

        public static string Content(this IUrlHelper urlHelper, MediaEntity media)
        {
            if (media == null)
                return string.Empty;

            return urlHelper.Content(urlHelper.GetService<MediaHelper>().FileInfo(media));
        }

        public static string Content(this IUrlHelper urlHelper, MediaBrowserFileModel media)
        {
            if (media == null || !media.FkMediaLibrary.HasValue)
                return string.Empty;

            return urlHelper.Content(urlHelper.MediaLibraryService().MediaFileInfo(media.FkMediaLibrary, media.Filename));
        }

        public static string Content(this IUrlHelper urlHelper, MediaLibraryEntity media, ThumbnailScaling scaling, int x, int y)
        {
            if (media == null)
                return string.Empty;

            // WebP is chosen when the request context reports support for it, otherwise JPEG.
            FileType imageType = urlHelper.RequestContext().WebpSupported() ? Image.Webp : Image.Jpg;

            return urlHelper.Content(urlHelper.MediaLibraryService().MediaFileInfo(media)?.Thumbnail(imageType, scaling, media.Gravity, x, y));
        }
        public static CmsRequestContext RequestContext(this IUrlHelper urlHelper)
        {
            // Each step is null-conditional, so a missing action or HTTP context yields null,
            // while an unregistered CmsRequestContext throws.
            return urlHelper?.ActionContext?.HttpContext?.RequestServices?.GetRequiredService<CmsRequestContext>();
        }

        public static string Content(this IUrlHelper urlHelper, MediaBrowserFileModel media, ThumbnailScaling scaling, int x, int y)
        {
            if (media == null || !media.FkMediaLibrary.HasValue)
                return string.Empty;

            // WebP is chosen when the request context reports support for it, otherwise JPEG.
            FileType imageType = urlHelper.RequestContext().WebpSupported() ? Image.Webp : Image.Jpg;

            // If the file lookup returns null, Thumbnail is skipped and null is passed on to
            // Content.
            return urlHelper.Content(urlHelper.MediaLibraryService().MediaFileInfo(media.FkMediaLibrary, media.Filename)?.Thumbnail(imageType, scaling, media.Gravity, x, y));
        }
    }
}
