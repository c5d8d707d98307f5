/*
 * Exposes the JSON endpoints behind the media library page: tag lookup, paged overview, detail
 * view and save, delete, upload, download and thumbnail links. The real work is delegated to the
 * injected ICmsMediaLibraryService. Most actions are session-checked AJAX posts that return a
 * response whose Succes flag and Data or Redirect fields the client reads. Downloads and
 * thumbnails take two steps. An authorized POST prepares a download key or an encrypted thumbnail
 * key and returns a redirect URL. A separate anonymous GET, Download or Image, then serves the
 * bytes for that key.
 */
using System.IO;
using QuaraNo.Cms.Authentication;
using QuaraNo.Cms.Controllers;
using QuaraNo.Cms.Entities;
using QuaraNo.Cms.Media;
using QuaraNo.Cms.MediaBrowser.Common;
using QuaraNo.Cms.FileStorage;
using QuaraNo.Common.Collections;
using QuaraNo.Common.Mimetypes;
using QuaraNo.Cms.FileStorage.Controllers;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Mvc;
using QuaraNo.Cms.Session;
using System.Text;
using QuaraNo.Cms.Download;
using QuaraNo.Common.Imaging;
using QuaraNo.Orm.Entities;
using QuaraNo.Cms.Mimetype;
using QuaraNo.Cms.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Net.Http.Headers;
using QuaraNo.Cms.Common;

namespace QuaraNo.Cms.MediaBrowser.Controllers
{
    /// <summary>
    /// Every action requires one of these roles unless it overrides the attribute with authorized:
    /// false, as Download and Image do.
    /// </summary>
    [ApiController]
    [Route("/api/[controller]/[action]")]
    [AuthorizationRequired(authorizationRole: CmsAuthorizationRoles.CmsAdministrator | CmsAuthorizationRoles.ContentManager | CmsAuthorizationRoles.ThemeManager | CmsAuthorizationRoles.SuperAdmin)]
    public class MediaBrowserController : CmsRequestContextControllerBase
    {
        /// <summary>
        /// Declared defaults; note that MediaThumbail and Image fall back to the enums' zero value
        /// for scaling and gravity rather than to these two constants.
        /// </summary>
        public const ThumbnailScaling DefaultScaling = ThumbnailScaling.Resize;
        public const ImageGravity DefaultGravity = ImageGravity.Center;
        /// <summary>
        /// Width and height used for thumbnails when the request or key carries none, so an empty
        /// request yields a 400 by 300 thumbnail.
        /// </summary>
        public const int DefaultWidth = 400;
        public const int DefaultHeight = 300;
        public const ImageQuality DefaultQuality = ImageQuality.Default;

        /// <summary>
        /// Injected per request; every action except SearchTags, UploadTempFile and Download goes
        /// through this service.
        /// </summary>
        public readonly ICmsMediaLibraryService MediaLibraryService;
        public readonly ILogger Logger;
        public readonly MediaSettingsHelper MediaSettingsHelper;

        public MediaBrowserController(CmsRequestContext requestContext, ICmsMediaLibraryService mediaLibraryService, ILogger<MediaBrowserController> logger, MediaSettingsHelper mediaSettingsHelper) : base(requestContext)
        {
            this.MediaLibraryService = mediaLibraryService;
            this.MediaSettingsHelper = mediaSettingsHelper;

            this.Logger = logger;
        }

        public class SearchTagsModel
        {
            public string search { get; set; }
        }

        [AjaxRequest]
        public IActionResult SearchTags([FromBody]SearchTagsModel model)
        {
            // Succes starts true, so an empty or blank search still reports success, just with no
            // Data.
            VerboseResponseResult response = new VerboseResponseResult { Succes = true };

            string searchTag = null;

            // The term is the value of Slim on the posted text; only a non-empty result triggers a
            // database query.
            if (!string.IsNullOrEmpty(searchTag = model.search.Slim()))
            {
                using (EntityHelper entityHelper = EntityHelper.Create())
                {
                    response.Data = entityHelper.FetchListSingleField<string>(QuaraNo.Cms.Entities.TagFields.Tag, QuaraNo.Cms.Entities.TagFields.Tag % $"%{searchTag}%");
                    response.Succes = true;
                }
            }

            return Json(response);
        }

        [AjaxRequest()]
        [SessionUpdate]
        [Session.SessionRequestValidator()]
        public IActionResult Overview([FromBody] MediaLibraryAutoloadModel pager)
        {
            var items = this.MediaLibraryService.Overview(this.RequestContext, pager);

            return Autoload(items, pager);
        }

        [AjaxRequest()]
        [SessionUpdate]
        [Session.SessionRequestValidator()]
        public IActionResult MediaDetails([FromBody] MediaBrowserFileModel model)
        {
            if (model == null || !model.FkMediaLibrary.HasValue)
                throw new QuaraNo.Cms.Common.InvalidRequestException();

            var response = CreateResponse();

            response.Data = MediaLibraryService.Details(this.RequestContext, model.FkMediaLibrary);

            // Success means the service found the record; a missing id yields Succes false instead
            // of an error.
            response.Succes = response.Data != null;

            return Json(response);
        }

        [AjaxRequest()]
        [SessionUpdate]
        [Session.SessionRequestValidator()]
        public IActionResult MediaSaveDetails([FromBody] MediaBrowserFileModel model)
        {
            if (model == null || !model.FkMediaLibrary.HasValue)
                throw new QuaraNo.Cms.Common.InvalidRequestException();

            var response  = CreateResponse();

            // Data holds whatever the service returns after saving, and null is treated as a
            // failed save.
            response.Data = MediaLibraryService.SaveDetails(this.RequestContext, model);

            response.Succes = response.Data != null;

            return Json(response);
        }

        [AjaxRequest()]
        [SessionUpdate]
        [Session.SessionRequestValidator()]
        public IActionResult MediaDelete([FromBody] MediaBrowserFileModel model)
        {
            if (model == null || !model.FkMediaLibrary.HasValue)
                throw new QuaraNo.Cms.Common.InvalidRequestException();

            var response = CreateResponse();

            // Succes is exactly the service's boolean result; no Data is returned.
            response.Succes = MediaLibraryService.Delete(this.RequestContext, model);

            return Json(response);
        }

        [AjaxRequest()]
        [SessionUpdate]
        [Session.SessionRequestValidator()]
        public IActionResult MediaDownload([FromBody] MediaBrowserFileModel model)
        {
            if (model == null || !model.FkMediaLibrary.HasValue)
                throw new QuaraNo.Cms.Common.InvalidRequestException();

            FileInfo resultFileInfo = MediaLibraryService.MediaFileInfo(model);
 
            if (resultFileInfo == null || !resultFileInfo.Exists)
                throw new FileNotFoundException();

            iDownloadRequest downloadRequest = this.CreateDownloadRequest(resultFileInfo, resultFileInfo.Name);

            var response = CreateResponse();

            // The key and filename become route segments of the Download action's GET route.
            response.Redirect = Url.Action(nameof(Download), new { key = downloadRequest.Key, filename = downloadRequest.Filename });

            response.Succes = true;

            return Json(response);
        }

        [AuthorizationRequired(authorized: false)]
        [HttpGet("[controller]/[action]/{key}/{filename}")]
        public IActionResult Download(string key, string filename)
        {
            Logger.LogInformation("Download " + key + " " + filename);

            // Collects a timestamped line that DownloadHandler receives along with the request it
            // serves.
            StringBuilder logMessage = new StringBuilder().AppendFormat("Downloading {0} ({1}) at {2}", key, filename ?? "unknown", DateTime.Now).AppendLine();

            IDownloadRequestHelper downloadHelper = RequestContext.GetService<IDownloadRequestHelper>();

            var downloadRequest = downloadHelper.Peek(RequestContext, key);

            return DownloadHandler(downloadRequest, logMessage);
        }

        [HttpPost()]
        [CmsDisableRequestSizeLimit()]
        public JsonResult UploadTempFile(List<IFormFile> FileUpload)
        {
            // With no files, the plain response from CreateResponse is returned without touching
            // storage.
            if (FileUpload.IsEmpty())
                return Json(CreateResponse());

            using (EntityHelper entityHelper = EntityHelper.Create())
            {
                // Hands the files to GetUploadResult with fixed options and the current UrlHelper,
                // and returns its result list unchanged.
                VerboseResponseResult<List<TemporaryUploadedFileModel>> response = GetUploadResult(entityHelper, FileUpload, null, 250, ThumbnailScaling.Resize, null, false, Url);

                return Json(response);
            }
        }

        [AjaxRequest()]
        [SessionUpdate]
        [Session.SessionRequestValidator()]
        public IActionResult AddFiles([FromBody] UploadFilesModel files)
        {
            if (files == null || files.Files.IsEmpty())
            {
                throw new QuaraNo.Cms.Common.InvalidRequestException();
            }

            using (EntityHelper entityHelper = EntityHelper.Create())
            {
                // All creations share this transaction, and Commit is reached only after every
                // file succeeded, so an exception from one file leaves nothing committed by this
                // call.
                entityHelper.Transaction();

                foreach (TemporaryUploadedFileModel model in files.Files)
                {
                    MediaLibraryService.CreateMedia(this.RequestContext, entityHelper, model);
                }

                entityHelper.Commit();
            }

            var response = CreateResponse();

            response.Succes = true;

            return Json(response);

        }

        [AjaxRequest()]
        [SessionUpdate]
        [Session.SessionRequestValidator()]
        public IActionResult MediaThumbail([FromBody] MediaBrowserFileThumbnailerModel model)
        {
            var fileInfo = MediaLibraryService.MediaFileInfo(model.FkMediaLibrary, model.Filename);

            if (fileInfo == null || !fileInfo.Exists)
                throw new FileNotFoundException();

            // These fields are the whole contents of the encrypted key; Image rebuilds the same
            // request from them, so adding a parameter here needs a matching change in
            // MediaBrowserFileThumbnailerModel.
            MediaThumbnailModel encryptedModel = new MediaThumbnailModel() {
                FkMediaLibrary = model.FkMediaLibrary,
                Scaling = (int)model.Scaling.GetValueOrDefault(),
                Gravity = (int)model.Gravity.GetValueOrDefault(),
                Quality = (int) model.Quality.GetValueOrDefault(DefaultQuality),
                Width = model.Width.GetValueOrDefault(DefaultWidth),
                Height = model.Height.GetValueOrDefault(DefaultHeight),
                Mimetype = model.Mimetype ?? fileInfo.MimeType()?.Mimetype
            };

            var response = CreateResponse();

            // Generated eagerly so a file that cannot be thumbnailed fails in this AJAX call
            // rather than later as a broken image.
            var thumbnailInfo = fileInfo.Thumbnail(QuaraNo.Common.Mimetypes.Image.Jpg, (ThumbnailScaling)encryptedModel.Scaling, (ImageGravity)encryptedModel.Gravity, (int)encryptedModel.Width, (int)encryptedModel.Height, (ImageQuality)encryptedModel.Quality);

            if (thumbnailInfo == null)
                throw new Exception("Couldn't create thumbnail");

            string key = this.RequestContext.EncryptedKey().EncryptObject(encryptedModel);

            // Canonical URL of the Image action with the encrypted key as id and the real file
            // name as filename.
            response.Redirect = Url.Canonical<MediaBrowserController>(c => c.Image(null, null), RequestContext, new { id = key, filename = fileInfo.Name });

            response.Succes = true;

            // Under the Caddy application profile the canonical URL is rebuilt against the
            // incoming request through RewriteTo before it is returned.
            if (this.RequestContext.ApplicationInfo().ApplicationProfile == QuaraNo.Cms.Common.CmsApplicationProfile.Caddy)
            {
                response.Redirect = new UriBuilder(response.Redirect).RewriteTo(Request).ToString();
            }

            return Json(response);
        }

        [AuthorizationRequired(authorized: false)]
        [Route("/api/[controller]/[action]/{id?}/{filename?}")]
        public IActionResult Image(string id, string filename)
        {
            if (!string.IsNullOrEmpty(id))
            {
                MediaThumbnailModel encryptedModel = RequestContext.EncryptedKey().DecryptObject<MediaThumbnailModel>(id);
                if (encryptedModel != null)
                {
                    MediaBrowserFileThumbnailerModel model = new MediaBrowserFileThumbnailerModel(encryptedModel, filename);
                    if (model != null)
                    {
                        var fileInfo = MediaLibraryService.MediaFileInfo(model.FkMediaLibrary, model.Filename);

                        if (fileInfo != null && fileInfo.Exists)
                        {
                            // Uses the same fallbacks as MediaThumbail, so a key built there
                            // reproduces the same thumbnail.
                            var thumbnailInfo = fileInfo.Thumbnail(QuaraNo.Common.Mimetypes.Image.Jpg, model.Scaling.GetValueOrDefault(), model.Gravity.GetValueOrDefault(), (int?)model.Width ?? DefaultWidth, (int?)model.Height ?? DefaultHeight, model.Quality.GetValueOrDefault(DefaultQuality));

                            if (thumbnailInfo == null)
                                throw new Exception("Couldn't create thumbnail");

                            // Browser and proxy cache lifetime in seconds from media settings;
                            // without a setting it is 86400, one day.
                            int cachetimeout = MediaSettingsHelper.CacheTimeoutStaticFiles ?? 86400;

                            Response.Headers[HeaderNames.CacheControl] = $"public,max-age={cachetimeout}";

                            // The opened stream is handed to the FileResult, which writes it out
                            // as the JPEG the thumbnail is made in.
                            return File(System.IO.File.OpenRead(thumbnailInfo.FullName), QuaraNo.Common.Mimetypes.Image.Jpg.Mimetype);
                        }
                    }
                }
            }

            throw new PageNotFoundException();
        }

        /// <summary>
        /// Request body of AddFiles.
        /// </summary>
        public class UploadFilesModel
        {
            public List<TemporaryUploadedFileModel> Files { get; set; }
        }
    }
}
