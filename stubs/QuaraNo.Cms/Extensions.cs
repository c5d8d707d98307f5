/*
 * Stand-in of the CMS host's extension methods that the module calls.
 */
using System.Collections;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Common.IO;

namespace QuaraNo.Cms
{
    public static class CmsExtensions
    {
        /// <summary>Trims and collapses inner white space; null stays null.</summary>
        public static string Slim(this string value)
        {
            return value == null ? null : Regex.Replace(value.Trim(), @"\s+", " ");
        }

        public static bool IsEmpty(this IEnumerable collection)
        {
            return collection == null || !collection.GetEnumerator().MoveNext();
        }

        public static T GetService<T>(this IUrlHelper urlHelper)
        {
            return urlHelper.ActionContext.HttpContext.RequestServices.GetRequiredService<T>();
        }

        /// <summary>URL of a file below the media folder; empty for null or a file outside it.</summary>
        public static string Content(this IUrlHelper urlHelper, FileInfo file)
        {
            if (file == null)
                return string.Empty;
            var info = urlHelper.GetService<CmsApplicationInfo>();
            string relative = Path.GetRelativePath(PathHelpers.Normalize(info.MediaPath), file.FullName);
            if (relative.StartsWith("..") || Path.IsPathRooted(relative))
                return string.Empty;
            return urlHelper.Content("~" + info.MediaUrl.TrimEnd('/') + "/" + string.Join("/", relative.Split(Path.DirectorySeparatorChar).Select(Uri.EscapeDataString)));
        }

        /// <summary>URL of the action that the expression calls.</summary>
        public static string Action<TController>(this IUrlHelper urlHelper, Expression<Action<TController>> action, object routeValues = null)
        {
            return urlHelper.Action(ActionName(action), ControllerName<TController>(), routeValues);
        }

        /// <summary>Absolute URL of the action, on the canonical address of the site.</summary>
        public static string Canonical<TController>(this IUrlHelper urlHelper, Expression<Action<TController>> action, CmsRequestContext requestContext, object routeValues = null)
        {
            HttpRequest request = requestContext.HttpContext.Request;
            var canonical = string.IsNullOrEmpty(requestContext.ApplicationInfo().CanonicalUrl) ? null : new Uri(requestContext.ApplicationInfo().CanonicalUrl);
            return urlHelper.Action(ActionName(action), ControllerName<TController>(), routeValues,
                canonical?.Scheme ?? request.Scheme, canonical?.Authority ?? request.Host.Value);
        }

        /// <summary>Takes scheme, host and port of the incoming request.</summary>
        public static UriBuilder RewriteTo(this UriBuilder uri, HttpRequest request)
        {
            uri.Scheme = request.Scheme;
            uri.Host = request.Host.Host;
            uri.Port = request.Host.Port ?? (request.IsHttps ? 443 : 80);
            return uri;
        }

        private static string ActionName<TController>(Expression<Action<TController>> action)
        {
            return ((MethodCallExpression)action.Body).Method.Name;
        }

        private static string ControllerName<TController>()
        {
            string name = typeof(TController).Name;
            return name.EndsWith("Controller") ? name[..^"Controller".Length] : name;
        }
    }
}
