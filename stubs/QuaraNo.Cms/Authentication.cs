/*
 * Stand-in of the CMS's sign-in and sessions, which are not rebuilt: every request has one user
 * whose roles come from the setting Cms:UserRoles. The role check itself is real.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using QuaraNo.Cms.Authentication;

namespace QuaraNo.Cms
{
    public class CmsSession
    {
        public CmsSession(HttpContext httpContext, CmsApplicationInfo applicationInfo)
        {
            Id = httpContext.TraceIdentifier;
            System.Enum.TryParse(applicationInfo?.UserRoles, true, out CmsAuthorizationRoles roles);
            Roles = roles;
        }

        public string Id { get; }
        public CmsAuthorizationRoles Roles { get; }
    }
}

namespace QuaraNo.Cms.Authentication
{
    [Flags]
    public enum CmsAuthorizationRoles
    {
        None = 0,
        CmsAdministrator = 1,
        ContentManager = 2,
        ThemeManager = 4,
        SuperAdmin = 8
    }

    /// <summary>
    /// Answers 403 unless the user has one of the roles; the attribute closest to the action wins,
    /// and authorized: false lets every request pass.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class AuthorizationRequiredAttribute : Attribute, IAuthorizationFilter
    {
        public AuthorizationRequiredAttribute(CmsAuthorizationRoles authorizationRole)
        {
            AuthorizationRole = authorizationRole;
        }

        public AuthorizationRequiredAttribute(bool authorized)
        {
            Authorized = authorized;
        }

        public CmsAuthorizationRoles AuthorizationRole { get; }
        public bool Authorized { get; } = true;

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            if (context.Filters.OfType<AuthorizationRequiredAttribute>().Last() != this || !Authorized)
                return;
            var session = context.HttpContext.RequestServices.GetService(typeof(CmsRequestContext)) is CmsRequestContext requestContext ? requestContext.Session : null;
            if (session == null || (session.Roles & AuthorizationRole) == 0)
                context.Result = new StatusCodeResult(StatusCodes.Status403Forbidden);
        }
    }
}

namespace QuaraNo.Cms.Session
{
    /// <summary>Stand-in: the host's check that a request belongs to a live session.</summary>
    public class SessionRequestValidatorAttribute : ActionFilterAttribute
    {
    }
}
