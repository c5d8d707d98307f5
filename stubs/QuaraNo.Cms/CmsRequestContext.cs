/*
 * Stand-in of the CMS host: the per-request context that the module's services, controllers and
 * views receive. Outside a request (the host's start) it is built on a request of its own.
 */
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Cms.Common;

namespace QuaraNo.Cms
{
    public class CmsRequestContext
    {
        public readonly HttpContext HttpContext;
        private IUrlHelper _urlHelper;

        public CmsRequestContext(IHttpContextAccessor accessor, IServiceProvider services)
            : this(accessor.HttpContext ?? new DefaultHttpContext { RequestServices = services })
        {
        }

        public CmsRequestContext(HttpContext httpContext)
        {
            HttpContext = httpContext;
            Session = new CmsSession(httpContext, GetService<CmsApplicationInfo>());
        }

        /// <summary>The requester's session, with the signed-in user's roles.</summary>
        public CmsSession Session { get; }

        public T GetService<T>() => HttpContext.RequestServices.GetService<T>();

        public IUrlHelper UrlHelper()
        {
            return _urlHelper ??= GetService<IUrlHelperFactory>().GetUrlHelper(
                new ActionContext(HttpContext, HttpContext.GetRouteData() ?? new RouteData(), new ActionDescriptor()));
        }

        public EncryptedKeyHelper EncryptedKey() => new(GetService<IDataProtectionProvider>());

        public CmsApplicationInfo ApplicationInfo() => GetService<CmsApplicationInfo>();

        public bool WebpSupported() => HttpContext.Request.Headers.Accept.Any(a => a?.Contains("image/webp") == true);
    }

    /// <summary>Host settings (section "Cms" of the settings).</summary>
    public class CmsApplicationInfo
    {
        /// <summary>Root of every media file; served under <see cref="MediaUrl"/>.</summary>
        public string MediaPath { get; set; }
        public string MediaUrl { get; set; } = "/media";
        /// <summary>Folder of the host's own data: database, temporary uploads, index, keys.</summary>
        public string DataPath { get; set; }
        public CmsApplicationProfile ApplicationProfile { get; set; }
        /// <summary>Scheme, host and port of canonical URLs; empty takes the request's.</summary>
        public string CanonicalUrl { get; set; }
        /// <summary>Roles of the signed-in user of the sign-in stand-in.</summary>
        public string UserRoles { get; set; }
    }

    public interface ICmsService
    {
    }

    public interface ICmsServiceAbout
    {
        object CmsAbout(IServiceProvider serviceProvider);
    }

    public class AutoloadModel
    {
        /// <summary>1-based page number.</summary>
        public int Page { get; set; } = 1;
        public int PageSize { get; set; } = 20;
    }

    public class AutoloadModel<TFilter> : AutoloadModel
    {
        public TFilter Filter { get; set; }
    }
}

namespace QuaraNo.Cms.Common
{
    public enum CmsApplicationProfile
    {
        Default,
        /// <summary>Behind a reverse proxy: URLs take the incoming request's address.</summary>
        Caddy
    }

    /// <summary>Answered with 400.</summary>
    public class InvalidRequestException : Exception
    {
        public InvalidRequestException(string message = "Invalid request") : base(message) { }
    }

    /// <summary>Answered with 404.</summary>
    public class PageNotFoundException : Exception
    {
        public PageNotFoundException() : base("Page not found") { }
    }
}
