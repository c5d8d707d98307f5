/*
 * Registers the media library as a hidden page in the portal's Setup group and renders its host
 * view, which calls the MediaBrowser API, for users with one of the listed roles.
 */
using Microsoft.AspNetCore.Mvc;
using QuaraNo.Cms.Authentication;
using QuaraNo.Cms.Portal;
using QuaraNo.Cms.Portal.Controllers;

namespace QuaraNo.Cms.MediaBrowser.Controllers
{
    [AuthorizationRequired(authorizationRole: CmsAuthorizationRoles.CmsAdministrator | CmsAuthorizationRoles.ContentManager | CmsAuthorizationRoles.ThemeManager | CmsAuthorizationRoles.SuperAdmin)]

    public class MediaLibraryController : PortalControllerBase, ICmsPortalController
    {
        public const string StructureTabGroup = "StructureTabGroup";
        public MediaLibraryController(CmsRequestContext requestContext) : base(requestContext)
        {
        }

        /// <summary>
        /// Hide keeps it out of the visible menu; Order and Tabgroup place it within the structure
        /// tab group.
        /// </summary>
        [PortalNode(Name = "Media library", Group = CmsPageGroup.Setup, Icon = FancyButtonIcon.Images, Tabgroup = StructureTabGroup, Order = 9, Hide = true)]
        public IActionResult Index()
        {
            return View("~/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml");
        }
    }
}
