// Registers the compiled views so that MVC finds them by their identifiers.
using Microsoft.AspNetCore.Razor.Hosting;

[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Portal_Views_CmsMediaLibrary_MediaLibrary), "mvc.1.0.view", "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Portal_Views_CmsMediaLibrary_Forms_MediaBrowser), "mvc.1.0.view", "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowser.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Portal_Views_CmsMediaLibrary_Forms_MediaBrowserDetails), "mvc.1.0.view", "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Portal_Views_CmsMediaLibrary_Forms_MediaBrowserThumbnail), "mvc.1.0.view", "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml")]
