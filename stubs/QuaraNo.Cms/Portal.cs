/*
 * Stand-in of the CMS portal's page registration. The host builds no menu here: a portal page is
 * reached by the ordinary controller route.
 */
using QuaraNo.Cms.Controllers;

namespace QuaraNo.Cms.Portal
{
    /// <summary>Marks a controller whose actions are pages of the portal.</summary>
    public interface ICmsPortalController
    {
    }

    public enum CmsPageGroup
    {
        Content,
        Setup
    }

    public enum FancyButtonIcon
    {
        None,
        Images
    }

    /// <summary>Describes the portal menu node of a page.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PortalNodeAttribute : Attribute
    {
        public string Name { get; set; }
        public CmsPageGroup Group { get; set; }
        public FancyButtonIcon Icon { get; set; }
        public string Tabgroup { get; set; }
        public int Order { get; set; }
        public bool Hide { get; set; }
    }
}

namespace QuaraNo.Cms.Portal.Controllers
{
    public abstract class PortalControllerBase : CmsRequestContextControllerBase
    {
        protected PortalControllerBase(CmsRequestContext requestContext) : base(requestContext)
        {
        }
    }
}
