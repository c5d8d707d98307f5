/*
 * Stand-in: namespaces of the CMS host that the module's files import but whose types they do not
 * use. Compiled into the module itself, since an empty namespace does not cross an assembly
 * reference.
 */
namespace QuaraNo.Cms.Clauses { }
namespace QuaraNo.Cms.Services { }
namespace QuaraNo.Cms.Views { }
namespace QuaraNo.Cms.Models { }
namespace QuaraNo.Cms.Sessions { }
namespace QuaraNo.Cms.Users { }
namespace QuaraNo.Cms.Users.Permissions { }
namespace QuaraNo.Cms.UI { }
namespace QuaraNo.Cms.Enum { }
namespace QuaraNo.Cms.TagHelpers { }
namespace QuaraNo.Cms.Extensions { }
namespace QuaraNo.Cms.Lucene.Common { }
namespace QuaraNo.Cms.Portal.Html { }
namespace QuaraNo.Cms.Portal.Common { }
namespace QuaraNo.Cms.Portal.Common.Attributes { }
namespace QuaraNo.Cms.Portal.Common.Attributes.PlaceHolders { }
namespace QuaraNo.Cms.Portal.Common.Enumerators { }
namespace QuaraNo.Cms.Portal.Common.Extensions { }
namespace QuaraNo.Cms.Portal.Common.Models { }
namespace QuaraNo.Cms.Portal.Common.Providers { }
namespace QuaraNo.Cms.Portal.Common.Providers.Interfaces { }
namespace QuaraNo.Cms.Portal.Common.PropertyEditors { }
namespace QuaraNo.Cms.Portal.Common.PropertyEditors.PlaceHolders { }
namespace QuaraNo.Cms.Mimetype { }
namespace QuaraNo.Cms.Media.Extensions { }
namespace QuaraNo.Cms.Common.Attributes { }
namespace QuaraNo.Cms.Mvc.ViewFeatures { }
namespace QuaraNo.Cms.FileStorage { }
namespace QuaraNo.Cms.FileStorage.Controllers { }
namespace QuaraNo.Common.Collections { }
namespace QuaraNo.Common.Extensions { }
namespace QuaraNo.Common.Mimetype { }
namespace QuaraNo.Common.Velocity { }
namespace QuaraNo.Common.Lucene.Enums { }
namespace QuaraNo.Common.Lucene.Models { }
namespace QuaraNo.Cms.MediaBrowser.Controllers.Helpers { }
