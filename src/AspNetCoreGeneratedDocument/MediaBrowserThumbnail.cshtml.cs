/*
 * Renders the thumbnail settings form of the media browser as a Razor page over
 * MediaBrowserFileThumbnailerModel. It writes two script requirements, then a form tag helper
 * whose body holds the file's read-only details (filename, mimetype, image width and height), the
 * editable thumbnail settings (scaling, gravity, width, height, quality), a read-only URL box with
 * a copy button, a preview image and an inline script. The script posts the whole form by ajax to
 * the MediaThumbail action on each change and shows the returned Redirect URL as the preview and
 * as copyable text. Form and script content is produced through nested tag helper scopes that
 * share one execution context field, so each Begin must be matched by its End in the same order.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using QuaraNo.Cms;
    using QuaraNo.Cms.Html;
    using QuaraNo.Cms.MediaBrowser.Controllers;
    using QuaraNo.Common.Imaging;
    #line default
    #line hidden
    #nullable restore
    // Each attribute pairs a source path with a Sha256 hash of that source's content, which Razor
    // hosting compares to tell whether the page class still matches its view files.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"5326293e5380f87292c1f5c109718cdef431959c87aa767d0593505972732215", @"/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"a6d1d9da3917b8df00b7f578e5662644bba29e3f544a03b8bc10659a96b898e2", @"/Portal/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml")]
    #nullable restore
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Portal_Views_CmsMediaLibrary_Forms_MediaBrowserThumbnail : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<QuaraNo.Cms.MediaBrowser.Common.MediaBrowserFileThumbnailerModel>
    #nullable disable
    {
        #nullable restore
        /// <summary>
        /// Properties marked RazorInject are set by the view activator before ExecuteAsync runs;
        /// default! only quiets nullable warnings and does not supply a value.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public QuaraNo.Cms.CmsRequestContext RequestContext { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Typed to the page model, so the lambdas below such as m =&gt; m.Filename bind labels and
        /// inputs to that model's properties.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<QuaraNo.Cms.MediaBrowser.Common.MediaBrowserFileThumbnailerModel> Html { get; private set; } = default!;
        #nullable disable
        /// <summary>
        /// Holds the context of the tag element being rendered; Begin replaces it and End hands
        /// back the enclosing one, which is how the script element nested inside the form is
        /// processed without losing the form's context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use; the two callbacks let a tag helper body write into a buffer
        /// instead of straight to the response, so its content can be captured and handed to the
        /// helpers.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
        /// <summary>
        /// Static and shared across every render of this page: type="text/javascript" for the
        /// script element and class="editor" for the form.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", (object)"text/javascript", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("editor"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page strictly top to bottom; the form and script bodies are delegates that
        /// run only when their tag helper content is requested further down.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 1 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
// Both script requirements are written before the form and its inline script, which calls
// ClipboardJS, checkboxDropDownList, formHandler and app helpers.
Write(Html.RequiresScript(eClientScript.MediaBrowser));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
#nullable restore
#line 2 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
Write(Html.RequiresScript(eClientScript.Clipboard));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
            // Opens the form scope; the lambda is stored as the form's body and is not executed
            // here but when the form's content is requested after RunAsync.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "5326293e5380f87292c1f5c109718cdef431959c87aa767d059350597273221510070", async() => {
                // The ids bttnBack, thumbnailUrl, bttnCopy and preview in this markup are the ones
                // the inline script looks up, so renaming one here means renaming it in the script
                // too.
                WriteLiteral(@"
    <div class=""panel"">
        <div class=""scroll-panel"">
            <div class=""filter"">
                <div class=""flex-row flex-row-margin-bottom"">
                    <div class=""shrink"">
                        <div class=""button-bar"">
                            <a href=""#"" id=""bttnBack"" title=""Back""><i class=""icon-left-open""></i></a>
                        </div>
                    </div>
                </div>
                
                <div></div>
            </div>
            
            <ul class=""form"">
                <li class=""group"">
                    <ul>
                        <li>");
#nullable restore
#line 23 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
       // Filename, mimetype and both image dimensions go through CmsSpan with class control
       // instead of a text box, so this first group shows file facts while the group below holds
       // the values the user edits.
       Write(Html.CmsLabelFor(m => m.Filename));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 23 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
                                                               Write(Html.CmsSpan(m => m.Filename, new { @class = "control" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 24 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
       Write(Html.CmsLabelFor(m => m.Mimetype));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 24 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
                                                                  Write(Html.CmsSpan(m => m.Mimetype, new { @class = "control" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 25 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
       Write(Html.CmsLabelFor(m => m.ImageWidth));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 25 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
                                                                 Write(Html.CmsSpan(m => m.ImageWidth, new { @class = "control" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 26 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
       Write(Html.CmsLabelFor(m => m.ImageHeight));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 26 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
                                                                  Write(Html.CmsSpan(m => m.ImageHeight, new { @class = "control" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n");
                WriteLiteral("                        <li class=\"seperator\"></li>\n                        <li>");
#nullable restore
#line 29 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
       Write(Html.CmsLabelFor(m => m.Scaling));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 29 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
                                                                 // The placeholder is default(ThumbnailScaling), the
                                                                 // enum's zero value; the same pattern is used for
                                                                 // Gravity.
                                                                 Write(Html.CmsDropDownList(m => m.Scaling, new { placeholder = default(ThumbnailScaling) }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 30 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
       Write(Html.CmsLabelFor(m => m.Gravity));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 30 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
                                                                // The script selects #Scaling, #Gravity and
                                                                // #Quality, so the ids these drop-down lists get
                                                                // must keep matching those selectors for
                                                                // checkboxDropDownList to apply.
                                                                Write(Html.CmsDropDownList(m => m.Gravity, new { placeholder = default(ImageGravity) }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 31 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
       Write(Html.CmsLabelFor(m => m.Width));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 31 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
                                                               // The default width here and the default height below are
                                                               // placeholder hints only. An empty box stays empty.
                                                               Write(Html.CmsTextBox(m => m.Width, new { placeholder = MediaBrowserController.DefaultWidth }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 32 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
       Write(Html.CmsLabelFor(m => m.Height));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 32 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
                                                                Write(Html.CmsTextBox(m => m.Height, new { placeholder = MediaBrowserController.DefaultHeight }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 33 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
       Write(Html.CmsLabelFor(m => m.Quality));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 33 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
                                                                 // Unlike Scaling and Gravity, the placeholder here
                                                                 // is a named member, ImageQuality.High, not the enum
                                                                 // default.
                                                                 Write(Html.CmsDropDownList(m => m.Quality, new { placeholder = ImageQuality.High }));

#line default
#line hidden
#nullable disable
                // thumbnailUrl is readonly and preview starts with src "#"; both are filled only
                // after the first successful ajax reply.
                WriteLiteral("</span></li>\n                    </ul>\n                </li>\n                \n                <li class=\"group\">\n                    <ul class=\"group\">\n                        <li>\n                            <span class=\"flex-row\">\n                                <input type=\"text\" id=\"thumbnailUrl\" readonly></input>\n                                <a href=\"#\" id=\"bttnCopy\" class=\"fancyButton iconOnly shrink\"><i class=\"icon-clipboard\"></i></a>\n                            </span>\n                        </li>\n                        <li><span><img id=\"preview\" src=\"#\"/></span></li>\n                    </ul>\n                </li>\n            </ul>\n        </div>\n    </div>\n\n    ");
                // Opens the script scope inside the form body, so the finished script element
                // lands in the form's buffered content rather than after the form.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "5326293e5380f87292c1f5c109718cdef431959c87aa767d059350597273221518165", async() => {
                    WriteLiteral(@"
        ""use strict"";

        $(function () {
            var $form = $(""");
#nullable restore
#line 95 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
                   // The value written here becomes the jQuery selector for $form, and every later
                   // lookup goes through $form.find, so the ids in this markup only resolve inside
                   // that element.
                   Write(Html.ScriptUID());

#line default
#line hidden
#nullable disable
                    // The change handler refers to view, which is assigned further down with var;
                    // this works because the handler runs only on a later change event, after view
                    // has its value. The clipboard text function reads thumbnailUrl at click time,
                    // so it copies whatever URL the latest reply wrote.
                    WriteLiteral(@""");
           
            $form.find(""#bttnBack"").setClick(() => {
                $form.trigger(""change-tab"", [""media-library""]);    
            });
            
            $form.find(""#Scaling, #Gravity, #Quality"").checkboxDropDownList();
            
            $form.on(""change"", function (event) {
                view.invalidate(); 
            });
            
            var $bttnCopy = $form.find(""#bttnCopy"");
            var clipboard = new ClipboardJS($bttnCopy[0], {
                text: function (trigger) {
                    return $form.find(""#thumbnailUrl"").val();
                }
            });
            clipboard.on('success', function (e) {
                app.toast(""Copied to clipboard"");
            });
            clipboard.on('error', function(e) {
                app.toast(""Copy failed"");
            });
            
            var view  = {
                invalidate: function () {
                    $form.formHandler().ajax({
                        url: """);
#nullable restore
#line 124 "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"
                         // The action URL is written into a JavaScript string literal, so every
                         // change posts the form to MediaThumbail through formHandler().ajax.
                         Write(Url.Action<MediaBrowserController>(c => c.MediaThumbail(null)));

#line default
#line hidden
#nullable disable
                    // The copy button is disabled first on every reply. If Succes is false an
                    // alert is shown and the old URL and preview stay. Otherwise preview src is
                    // set before the length check; for example a Redirect of "" sets an empty src,
                    // clears thumbnailUrl and leaves copying disabled, while a non-empty Redirect
                    // fills the box and enables the button.
                    WriteLiteral(@"""
                    }).then(request => {
                        $bttnCopy.toggleClass(""disabled"", true);
                        
                        if (!request.response.Succes) {
                            app.alertBox(""Oops"", request.response.Error || app.messages.UnknownError, ""error"");  
                            return false;
                        }
                        
                        $form.find(""#preview"").attr(""src"", request.response.Redirect);
                        
                        if (request.response.Redirect && request.response.Redirect.length > 0)
                        {
                            $form.find(""#thumbnailUrl"").val(request.response.Redirect);
                            $bttnCopy.toggleClass(""disabled"", false);
                        } else  {
                            $form.find(""#thumbnailUrl"").val("""");
                        }
                    });
                }
            };
        });
    ");
                }
                );
                // The script helper is created only now, after its body delegate is registered;
                // Type is set from the shared attribute and the attribute is also added to the
                // context so it is written back onto the output tag.
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_0.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                // When no helper has replaced the content, this runs the body delegate and
                // captures the inline script text as the element's content.
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                // Output must be written before End, because End swaps __tagHelperExecutionContext
                // back to the enclosing form context.
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\n");
            }
            );
            // RenderAtEndOfFormTagHelper writes any content gathered for the end of the form, such
            // as hidden inputs registered by other helpers, just before the closing form tag.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // class="editor" is added as a plain HTML attribute and copied onto the form tag; it
            // does not set any property of the helpers.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            // Runs the form and end-of-form helpers; the form body, including the nested script
            // scope above, is produced either by them or by SetOutputContentAsync below.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closes the outermost scope, so after this no tag element context remains open for
            // the page.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
