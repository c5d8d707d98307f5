/*
 * Stand-in of the CMS host's controller plumbing: the base controller of the module's API, its
 * response type and the filters that the actions carry.
 */
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Logging;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Download;
using QuaraNo.Common.Imaging;
using QuaraNo.Common.Mimetypes;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.Controllers
{
    public class VerboseResponseResult<T>
    {
        public bool Succes { get; set; }
        public T Data { get; set; }
        public string Redirect { get; set; }
        public string Error { get; set; }
    }

    public class VerboseResponseResult : VerboseResponseResult<object>
    {
    }

    public abstract class CmsRequestContextControllerBase : Controller
    {
        public readonly CmsRequestContext RequestContext;

        protected CmsRequestContextControllerBase(CmsRequestContext requestContext)
        {
            RequestContext = requestContext;
        }

        [NonAction]
        public VerboseResponseResult CreateResponse() => new();

        /// <summary>One page of an autoload list; the loader stops at a page shorter than its size.</summary>
        [NonAction]
        public JsonResult Autoload<T>(IEnumerable<T> items, AutoloadModel pager)
        {
            return Json(new VerboseResponseResult { Succes = true, Data = items?.ToList() ?? new List<T>() });
        }

        /// <summary>Streams the requested file under its filename; 404 without a request.</summary>
        [NonAction]
        public IActionResult DownloadHandler(iDownloadRequest downloadRequest, StringBuilder logMessage)
        {
            if (downloadRequest is not FileDownload download || !System.IO.File.Exists(download.File.FullName))
                return NotFound();
            RequestContext.GetService<ILogger<CmsRequestContextControllerBase>>()?.LogInformation(logMessage.ToString());
            if (!new FileExtensionContentTypeProvider().TryGetContentType(download.Filename, out string contentType))
                contentType = "application/octet-stream";
            return PhysicalFile(download.File.FullName, contentType, download.Filename);
        }

        /// <summary>
        /// Stores each upload as a temporary file and describes it, with a preview thumbnail of the
        /// given size and scaling.
        /// </summary>
        [NonAction]
        public VerboseResponseResult<List<TemporaryUploadedFileModel>> GetUploadResult(EntityHelper entityHelper, List<IFormFile> files, FileType fileType, int thumbnailSize, ThumbnailScaling scaling, ImageGravity? gravity, bool keepOriginal, IUrlHelper url)
        {
            var temporaryFiles = RequestContext.GetService<TemporaryFileStorage>();
            var result = new List<TemporaryUploadedFileModel>();
            foreach (IFormFile file in files)
            {
                FileInfo stored = temporaryFiles.Store(file);
                FileType type = stored.MimeType();
                if (fileType != null && type != fileType)
                    throw new InvalidRequestException($"{file.FileName} is no {fileType.Mimetype}");
                result.Add(new TemporaryUploadedFileModel
                {
                    Filename = Path.GetFileName(file.FileName),
                    Mimetype = type?.Mimetype,
                    TemporaryFilename = stored.Name,
                    Thumbnail = url.Content(stored.Thumbnail(scaling, gravity, thumbnailSize, thumbnailSize))
                });
            }
            return new VerboseResponseResult<List<TemporaryUploadedFileModel>> { Succes = true, Data = result };
        }
    }

    /// <summary>Marks an action that the portal calls by AJAX: its errors are answered as JSON.</summary>
    public class AjaxRequestAttribute : Attribute, IFilterMetadata
    {
    }

    /// <summary>Stand-in: the host keeps the session alive on each call.</summary>
    public class SessionUpdateAttribute : ActionFilterAttribute
    {
    }

    /// <summary>Lifts the request size limits for uploads.</summary>
    public class CmsDisableRequestSizeLimitAttribute : Attribute, IResourceFilter
    {
        public void OnResourceExecuting(ResourceExecutingContext context)
        {
            if (context.HttpContext.Features.Get<IHttpMaxRequestBodySizeFeature>() is { IsReadOnly: false } size)
                size.MaxRequestBodySize = null;
            context.HttpContext.Features.Set<IFormFeature>(new FormFeature(context.HttpContext.Request, new FormOptions { MultipartBodyLengthLimit = long.MaxValue }));
        }

        public void OnResourceExecuted(ResourceExecutedContext context)
        {
        }
    }

    /// <summary>
    /// Answers the host's exceptions with their status; for AJAX actions with a JSON body that
    /// carries the error.
    /// </summary>
    public class CmsExceptionFilter : IExceptionFilter
    {
        public void OnException(ExceptionContext context)
        {
            int status = context.Exception switch
            {
                InvalidRequestException => StatusCodes.Status400BadRequest,
                PageNotFoundException or FileNotFoundException or DirectoryNotFoundException => StatusCodes.Status404NotFound,
                _ => StatusCodes.Status500InternalServerError
            };
            if (context.Filters.OfType<AjaxRequestAttribute>().Any())
                context.Result = new JsonResult(new VerboseResponseResult { Succes = false, Error = context.Exception.Message }) { StatusCode = status };
            else
                context.Result = new StatusCodeResult(status);
        }
    }
}
