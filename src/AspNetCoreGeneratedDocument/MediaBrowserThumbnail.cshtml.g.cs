#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Html;
    #line 6 "N:\Dev\Web\Portal\_ViewImports.cshtml"
    using QuaraNo.Cms;
    #line default
    #line hidden
    using QuaraNo.Cms.Html;
    using QuaraNo.Common.Imaging;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"5326293e5380f87292c1f5c109718cdef431959c87aa767d0593505972732215", @"/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"683f0a0152c673141ccfb4c9f10c14a808f647a9976a5c16ab538cef7e447ed6", @"/Portal/_ViewImports.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml")]
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Portal_Views_CmsMediaLibrary_Forms_MediaBrowserThumbnail : Microsoft.AspNetCore.Mvc.Razor.RazorPage<QuaraNo.Cms.MediaBrowser.Common.MediaBrowserFileThumbnailerModel>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "text/javascript", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("editor"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        #pragma warning restore 0169
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
#nullable restore
#line 1 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
Write(Html.RequiresScript(eClientScript.Clipboard));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
#nullable restore
#line 2 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
Write(Html.RequiresScript(eClientScript.JqueryFormHandler));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "5326293e5380f87292c1f5c109718cdef431959c87aa767d059350597273221510969", async() => {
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
#line 25 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                       Write(Html.CmsLabelFor(m => m.Filename));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 25 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                                                                Write(Html.CmsSpan(m => m.Filename, new { Class = "control" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 26 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                       Write(Html.CmsLabelFor(m => m.Mimetype));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 26 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                                                                Write(Html.CmsSpan(m => m.Mimetype, new { Class = "control" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 27 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                       Write(Html.CmsLabelFor(m => m.ImageWidth));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 27 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                                                               Write(Html.CmsSpan(m => m.ImageWidth, new { Class = "control" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 28 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                       Write(Html.CmsLabelFor(m => m.ImageHeight));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 28 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                                                                Write(Html.CmsSpan(m => m.ImageHeight, new { Class = "control" }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n");
                WriteLiteral("                        <li class=\"seperator\"></li>\n                        <li>");
#nullable restore
#line 31 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                       Write(Html.CmsLabelFor(m => m.Scaling));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 31 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                                                                Write(Html.CmsDropDownList(m => m.Scaling, new { Placeholder = default(ThumbnailScaling) }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 32 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                       Write(Html.CmsLabelFor(m => m.Gravity));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 32 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                                                               Write(Html.CmsDropDownList(m => m.Gravity, new { Placeholder = default(ImageGravity) }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 33 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                       Write(Html.CmsLabelFor(m => m.Width));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 33 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                                                              Write(Html.CmsTextBox(m => m.Width, new { Placeholder = 400 }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 34 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                       Write(Html.CmsLabelFor(m => m.Height));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 34 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                                                               Write(Html.CmsTextBox(m => m.Height, new { Placeholder = 300 }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                        <li>");
#nullable restore
#line 35 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                       Write(Html.CmsLabelFor(m => m.Quality));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 35 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                                                               Write(Html.CmsDropDownList(m => m.Quality, new { Placeholder = ImageQuality.High }));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n                    </ul>\n                </li>\n                \n                <li class=\"group\">\n                    <ul class=\"group\">\n                        <li>\n                            <span class=\"flex-row\">\n                                <input type=\"text\" id=\"thumbnailUrl\" readonly></input>\n                                <a href=\"#\" id=\"bttnCopy\" class=\"fancyButton iconOnly shrink\"><i class=\"icon-clipboard\"></i></a>\n                            </span>\n                        </li>\n                        <li><span><img id=\"preview\" src=\"#\"/></span></li>\n                    </ul>\n                </li>\n            </ul>\n        </div>\n    </div>\n\n    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "5326293e5380f87292c1f5c109718cdef431959c87aa767d059350597273221519550", async() => {
                    WriteLiteral(@"
        ""use strict"";

        $(function () {
            var $form = $(""");
#nullable restore
#line 67 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                               Write(Html.ScriptUID());

#line default
#line hidden
#nullable disable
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
#line 97 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
                         Write(Url.Action<QuaraNo.Cms.MediaBrowser.Controllers.MediaBrowserController>(c => c.MediaThumbail(null)));

#line default
#line hidden
#nullable disable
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
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
#nullable restore
#line 59 "N:\Dev\Web\Portal\Views\CmsMediaLibrary\Forms\MediaBrowserThumbnail.cshtml"
__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_0.Value;

#line default
#line hidden
#nullable disable
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\n");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public QuaraNo.Cms.CmsRequestContext RequestContext { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<QuaraNo.Cms.MediaBrowser.Common.MediaBrowserFileThumbnailerModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
