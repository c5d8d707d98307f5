/*
 * Renders a details form for one media file: read-only label and value pairs for the file name,
 * MIME type, image width and height and a thumbnail, then editable fields for gravity, description
 * and tags. ExecuteAsync writes everything in document order: fixed HTML text is interleaved with
 * output from the model-bound HTML helpers. The form element and the script element inside it are
 * each handled by tag helpers within a Begin/End scope. The script scope is opened and closed
 * inside the form's body, so the shared __tagHelperExecutionContext field points at the script
 * while it runs and at the form again afterwards. The embedded script adds tag autocomplete and
 * posts the form through ajax for Save and Download.
 */
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Mvc.Razor;
    #line 1 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
using QuaraNo.Cms.MediaBrowser.Common;

#line default
#line hidden
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
    using global::QuaraNo.Cms;
    using global::QuaraNo.Cms.Html;
#nullable restore
#line 1 "/Portal/_ViewImports.cshtml"
using System;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Portal/_ViewImports.cshtml"
using System.Text.Encodings.Web;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/Portal/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Common;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Common.Attributes;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Common.Enumerators;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Common.Extensions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Common.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Common.Providers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Common.PropertyEditors;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Common.PropertyEditors.PlaceHolders;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Common.Providers.Interfaces;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Common.Attributes.PlaceHolders;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Each checksum attribute pairs a Sha256 hash with the path of a .cshtml source file, one for
    /// the view itself and one for the shared _ViewImports file; the identifier attribute names the
    /// view by that same path.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"0de7efc3edbd5b6ac88dcb241f89c32c21ce3df2359dcc21a890b943f9a1c715", @"/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"a6d1d9da3917b8df00b7f578e5662644bba29e3f544a03b8bc10659a96b898e2", @"/Portal/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Portal_Views_CmsMediaLibrary_Forms_MediaBrowserDetails : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<QuaraNo.Cms.MediaBrowser.Common.MediaBrowserFileModel>
    {
        /// <summary>
        /// Holds the context of the tag helper element currently being processed; it is overwritten
        /// by every Begin and End call on the scope manager, so it must be read right after the
        /// Begin or End it belongs to.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing store for the lazily created scope manager; it stays null until the first tag
        /// helper element is reached.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The manager is created once per page instance and reused for both the form and
                // the nested script scope, so both share one stack of contexts.
                if (__backed__tagHelperScopeManager == null)
                {
                    // The scope manager receives the page's own start and end writing-scope
                    // methods so that a tag helper body is captured into a buffer instead of being
                    // written straight to the response.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Set in ExecuteAsync just before the form context runs; together with
        /// RenderAtEndOfFormTagHelper it processes the outer form element.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        /// <summary>
        /// Set inside the form body each time that body runs, and bound to the inner script
        /// element.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Produces the page top to bottom; any reordering of the Write and WriteLiteral calls
        /// changes the order of the emitted HTML and script.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 2 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
// Writes the result of Html.RequiresScript for eClientScript.JcropAll ahead of the form markup.
Write(Html.RequiresScript(QuaraNo.Cms.eClientScript.JcropAll));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
            // Opens the form scope; the lambda is the form's body and runs only when the body
            // content is requested, which here happens through SetOutputContentAsync further down.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0de7efc3edbd5b6ac88dcb241f89c32c21ce3df2359dcc21a890b943f9a1c7159742", async() => {
                // The ids bttnSave and bttnDownload written here are the hooks the embedded script
                // looks up inside the form, so changing them breaks the Save and Download
                // handlers.
                WriteLiteral("\n    <div class=\"panel\">\n        <div class=\"scroll-panel\">\n            <div class=\"filter\">\n                <div class=\"flex-row flex-row-margin-bottom\">\n                    <div class=\"shrink\">\n                        <div class=\"button-bar\">\n                            \n                            <a href=\"#\" id=\"bttnSave\" title=\"Save\"><i class=\"icon-ok\"></i></a>\n                            <a href=\"#\" id=\"bttnDownload\" title=\"Download\"><i class=\"icon-download-cloud\"></i></a>\n                        </div>\n                    </div>\n            \n                    <div></div>\n                </div>\n            </div>\n            \n            <ul class=\"form single-column\">\n                <li class=\"group\">\n                    <ul>\n                        <li>");
#nullable restore
#line 25 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                       // Each row follows the same pattern, a CmsLabelFor label followed by the
                       // control inside a span; the first four rows use CmsSpanControl, which
                       // gives a read-only display.
                       Write(Html.CmsLabelFor(m => m.Filename));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 25 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                                                                        Write(Html.CmsSpanControl(m => m.Filename));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 26 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                       Write(Html.CmsLabelFor(m => m.Mimetype));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 26 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                                                                        Write(Html.CmsSpanControl(m => m.Mimetype));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 27 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                       Write(Html.CmsLabelFor(m => m.ImageWidth));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 27 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                                                                            Write(Html.CmsSpanControl(m => m.ImageWidth));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 28 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                       Write(Html.CmsLabelFor(m => m.ImageHeight));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 28 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                                                                             Write(Html.CmsSpanControl(m => m.ImageHeight));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                    </ul>\n                </li>\n                <li class=\"group\">\n                    <ul>\n                        <li>");
#nullable restore
#line 33 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                       // The thumbnail row has its own group and renders the value through
                       // CmsImage instead of a span control.
                       Write(Html.CmsLabelFor(m => m.Thumbnail));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 33 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                                                                       Write(Html.CmsImage(m => m.Thumbnail));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                    </ul>\n                </li>\n                <li class=\"group\">\n                    <ul>\n                        <li>");
#nullable restore
#line 38 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                       // This last group holds the fields that are editable: a dropdown for
                       // Gravity, a textarea for Description and a text box for Tags; these are
                       // the inputs the Save handler posts.
                       Write(Html.CmsLabelFor(m => m.Gravity));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 38 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                                                                     Write(Html.CmsDropDownList(m => m.Gravity));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 39 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                       Write(Html.CmsLabelFor(m => m.Description));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 39 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                                                                           Write(Html.CmsTextarea(m => m.Description));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 40 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                       Write(Html.CmsLabelFor(m => m.Tags));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 40 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                                                                  // The script finds this input with the selector "#"
                                                                  // plus nameof(MediaBrowserFileModel.Tags), so it
                                                                  // only matches if the element id rendered by
                                                                  // CmsTextBox equals the property name.
                                                                  Write(Html.CmsTextBox(m => m.Tags));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                    </ul>\n                </li>\n            </ul>\n        </div>\n    </div>\n\n    ");
                // Opens the script scope inside the form body; its Begin replaces the current
                // context with the script's, and the matching End restores the form's context
                // before the form body finishes.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0de7efc3edbd5b6ac88dcb241f89c32c21ce3df2359dcc21a890b943f9a1c71516467", async() => {
                    WriteLiteral("\n        \"use strict\";\n        \n        $(function () {\n            var $form = $(\"");
#nullable restore
#line 53 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                                  // The output of Html.ScriptUID("form") is placed inside a jQuery
                                  // selector string; every later lookup goes through $form.find,
                                  // so the handlers are tied to this form's elements only.
                                  Write(Html.ScriptUID("form"));

#line default
#line hidden
#nullable disable
                    WriteLiteral("\");\n            \n            $form.find(\"#");
#nullable restore
#line 55 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                         Write(nameof(MediaBrowserFileModel.Tags));

#line default
#line hidden
#nullable disable
                    WriteLiteral("\")\n                .placeHolderAutoComplete({\n                    icon: \"search\",\n                    url: \"");
#nullable restore
#line 58 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                     // The typed Url.Action builds the SearchTags route from the lambda; the null
                     // argument is present only to complete the call expression, and the URL
                     // becomes the autocomplete source for the tags box.
                     Write(Url.Action<QuaraNo.Cms.MediaBrowser.Controllers.MediaBrowserController>(c => c.SearchTags(null)));

#line default
#line hidden
#nullable disable
                    // The Download handler posts the form through formHandler().ajax; a response
                    // whose Succes flag is false shows an alert with its Error text, or
                    // app.messages.UnknownError when that text is empty, and stops; otherwise it
                    // passes response.Redirect to app.downloadInlineOrAttached.
                    WriteLiteral("\"\n                });\n            \n            $form.find(\"#bttnDownload\").setClick(() => {\n                $form.formHandler().ajax({\n                    url: \"");
#nullable restore
#line 62 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                     Write(Url.Action<QuaraNo.Cms.MediaBrowser.Controllers.MediaBrowserController>(c => c.MediaDownload(null)));

#line default
#line hidden
#nullable disable
                    WriteLiteral("\"\n                }).then(request => {\n                    if (!request.response.Succes) {\n                        app.alertBox(\"Oops\", (request.response.Error || app.messages.UnknownError), \"error\");  \n                        return false;\n                    }\n\n                    app.downloadInlineOrAttached(request.response.Redirect);\n                });\n            });\n            \n            $form.find(\"#bttnSave\").setClick(() => {\n                var $me = $(this);\n                \n                $form.formHandler().ajax({\n                    url: \"");
#nullable restore
#line 79 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
                     // Save posts the same form to MediaSaveDetails; on failure it shows the same
                     // alert, and on success it raises a "close" event on the form carrying
                     // response.Data, which whatever opened this form can listen for.
                     Write(Url.Action<QuaraNo.Cms.MediaBrowser.Controllers.MediaBrowserController>(c => c.MediaSaveDetails(null)));

#line default
#line hidden
#nullable disable
                    WriteLiteral("\"\n                }).then(request => {\n                    if (!request.response.Succes) {\n                        app.alertBox(\"Oops\", (request.response.Error || app.messages.UnknownError), \"error\");  \n                        return false;\n                    }\n                    \n                    $form.trigger(\"close\", [request.response.Data])\n                });\n            });\n        });\n    ");
                }
                );
                // A new ScriptTagHelper is created and attached to the script context each time
                // the form body runs.
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
#nullable restore
#line 83 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"
// Type is set from the shared static attribute whose value is "text/javascript"; the cast relies
// on that attribute holding a string.
__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_0.Value;

#line default
#line hidden
#nullable disable
                // Registering the attribute on the context is what makes type="text/javascript"
                // appear in the rendered tag.
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                // Runs every tag helper attached to the script context; if none of them replaced
                // the content, SetOutputContentAsync runs the body lambda to fill it with the
                // script text.
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                // Writes the finished script element into the form body's buffer, not directly to
                // the response, because the form scope is still open.
                Write(__tagHelperExecutionContext.Output);
                // End pops the script scope, so the field refers to the form's context again when
                // control returns to the outer code.
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\n");
            }
            );
            // Both form helpers are created and attached only after the body lambda has been
            // defined; the body itself runs later, during RunAsync or SetOutputContentAsync.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // class="editor" is added as a plain HTML attribute that is copied to the output, not
            // one bound to a helper property.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            // If the form helpers leave the content untouched, SetOutputContentAsync runs the
            // body, which includes the nested script scope, before the form is written.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closing the outer scope leaves the manager with no open elements once the page has
            // been written.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The injected properties are set on the page before ExecuteAsync runs; Url builds the
        /// three action URLs in the script, and Html, typed to MediaBrowserFileModel, renders every
        /// field.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::QuaraNo.Cms.CmsRequestContext RequestContext { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<QuaraNo.Cms.MediaBrowser.Common.MediaBrowserFileModel> Html { get; private set; }
        /// <summary>
        /// A single runner instance per page executes the helpers of both the form and the script
        /// contexts.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// The static attributes are created once and shared by every instance of the page, so
        /// nothing may modify them at runtime.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "text/javascript", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("editor"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
