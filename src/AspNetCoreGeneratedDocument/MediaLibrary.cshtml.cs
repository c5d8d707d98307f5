/*
 * Renders the media library page: it writes four script requirements, then a div holding an
 * overlay panel and an empty container, then a script element that builds the browser in the
 * browser. The div's id is computed once from the request context and reused inside the script, so
 * the markup and the jQuery selector point at the same element. The script registers five form
 * templates on the div, handles an "overlay-panel" event that opens or closes the details panel at
 * a chosen width, and appends a tabbed media browser to the container. Selecting an item fetches
 * its details from the MediaDetails action and shows them in the overlay; closing the details
 * copies any returned data back onto the selected list item.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    #line 1 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    
    #line default
    #line hidden
    #line 2 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using QuaraNo.Cms;
    
    #line default
    #line hidden
    #line 3 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using QuaraNo.Cms.Html;
    
    #line default
    #line hidden
    #line 4 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using QuaraNo.Cms.UI;
    
    #line default
    #line hidden
    #line 1 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using static QuaraNo.Cms.MediaBrowser.Common.MediaLibraryAutoloadModel;
    
    #line default
    #line hidden
    #line 2 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using QuaraNo.Cms.MediaBrowser.Controllers;
    
    #line default
    #line hidden
    #line 3 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using QuaraNo.Cms.MediaBrowser.Common;
    
    #line default
    #line hidden
    using Microsoft.AspNetCore.Html;
    
    #line 6 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using QuaraNo.Cms.Extensions;
    
    #line default
    #line hidden
    #line 7 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using QuaraNo.Cms.TagHelpers;
    
    #line default
    #line hidden
    #line 8 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    #line 9 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using Newtonsoft.Json.Linq;
    
    #line default
    #line hidden
    #line 10 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using System.ComponentModel;
    
    #line default
    #line hidden
    #line 11 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using System.ComponentModel.DataAnnotations;
    
    #line default
    #line hidden
    #line 12 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using QuaraNo.Cms.Enum;
    
    #line default
    #line hidden
    #line 13 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using QuaraNo.Common.Extensions;
    
    #line default
    #line hidden
    #line 14 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using QuaraNo.Cms.Portal.Html;
    
    #line default
    #line hidden
    #line 15 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;
    
    #line default
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Razor;
#nullable restore
#line 1 "/Portal/_ViewImports.cshtml"
using System;

#line default
#line hidden
#nullable disable
    using Microsoft.AspNetCore.Mvc.Razor;
#nullable restore
#line 2 "/Portal/_ViewImports.cshtml"
using System.Security.Cryptography.X509Certificates;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Lucene;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Extensions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Html;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Html;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "/Portal/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "/Portal/_ViewImports.cshtml"
using System;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "/Portal/_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "/Portal/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "/Portal/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "/Portal/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "/Portal/_ViewImports.cshtml"
using ModelBinding = Microsoft.AspNetCore.Mvc.ModelBinding;

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "/Portal/_ViewImports.cshtml"
using Routing = Microsoft.AspNetCore.Mvc.Routing;

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "/Portal/_ViewImports.cshtml"
using QuaraNo.Cms.Lucene.Common;

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "/Portal/_ViewImports.cshtml"
using Microsoft.Net.Http.Headers;

#line default
#line hidden
#nullable disable
    // The Identifier metadata names the view path this class serves, and the two checksum
    // attributes record SHA-256 hashes of that view and of the imports file.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"a6d1d9da3917b8df00b7f578e5662644bba29e3f544a03b8bc10659a96b898e2", @"/Portal/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"83df26233583c6b4e31343099682a392fa71081ecd80f99d2c481c49ad5fd282", @"/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml")]
    #nullable restore
    internal sealed class Portal_Views_CmsMediaLibrary_MediaLibrary : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        /// <summary>
        /// Holds the context of the tag-helper element being rendered; Begin on the scope manager
        /// sets it and End restores the outer one, so it is only meaningful between that pair of
        /// calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the lazily built scope manager below; it stays null until the first
        /// tag-helper element is rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // Created on first use so the manager is bound to this page instance's
                    // writing-scope methods, which let content written inside the script body be
                    // captured rather than sent straight to the response.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Assigned a new script tag helper each time the script element is rendered in
        /// ExecuteAsync.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
        #line hidden
        #pragma warning disable 0169
        /// <summary>
        /// A single static type="text/javascript" attribute shared by every render; it is both
        /// copied onto the tag helper's Type and added to the element's attribute list.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "text/javascript", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning restore 0169
        /// <summary>
        /// Executes the tag helpers attached to the current execution context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page strictly in order: script requirements, the outer div, the script
        /// element, then the closing tag; moving a step changes where its text lands in the
        /// response.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 1 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
// The result of each RequiresScript call is written into the page, before any markup and in this
// order: jQuery, BootstrapJs, CmsPortal, BootstrapDetails.
Write(Html.RequiresScript(eClientScript.jQuery));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
#nullable restore
#line 2 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
Write(Html.RequiresScript(eClientScript.BootstrapJs));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
#nullable restore
#line 3 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
Write(Html.RequiresScript(eClientScript.CmsPortal));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
#nullable restore
#line 4 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
Write(Html.RequiresScript(eClientScript.BootstrapDetails));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
#nullable restore
#line 5 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
 
    // Computed once per render from the injected RequestContext; the same value is written as the
    // div id and inside the "div#" selector, so changing one without the other leaves the script
    // with no element to bind to.
    var id = UniqueClientIdHtmlHelper.UniqueClientId(RequestContext);


#line default
#line hidden
#nullable disable
            WriteLiteral("<div");
            // Opens the id attribute: the numbers are source positions used to map the attribute
            // back to the view, and the final 1 says one value part follows before
            // EndWriteAttribute.
            BeginWriteAttribute("id", " id=\"", 236, "\"", 244, 1);
#nullable restore
#line 17 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
// The id is written as a non-literal value, so it passes through HTML encoding before entering the
// attribute.
WriteAttributeValue("", 241, id, 241, 3, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The overlay-panel div becomes the details overlay and the container div receives the
            // tab browser the script builds; the script finds both by these class names.
            WriteLiteral(@">
    <div class=""overlay-panel""></div>

    <div class=""container""></div>

    ");
#nullable restore
            // Starts the script element; the body delegate is not run here but later, when the
            // element's content is requested after the tag helpers have run.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "83df26233583c6b4e31343099682a392fa71081ecd80f99d2c481c49ad5fd28210410", async() => {
                WriteLiteral(@"
        ""use strict"";
        
        $(function() {
            var $div = $(""div#");
#nullable restore
#line 50 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
          // Placed between the quote after "div#" and the closing quote written next, so the
          // selector matches the outer div by its id.
          Write(id);

#line default
#line hidden
#nullable disable
                WriteLiteral(@""");
            var $container = $div.find(""div.container"");
            var $details = $div.find(""div.overlay-panel"").overlayDetails();

            $div.registerForm(""mediaBrowser"", ");
#nullable restore
#line 54 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
                                           // Each DynamicForm result is written directly as the
                                           // second argument of a registerForm call, so it has to
                                           // form a valid JavaScript expression; the type argument
                                           // is the model the form view is bound to.
                                           Write(Html.DynamicForm<MediaLibraryFilter>("~/Portal/Views/CmsMediaLibrary/Forms/MediaBrowser.cshtml"));

#line default
#line hidden
#nullable disable
                // Each literal closes the previous registerForm call with ");" and opens the next
                // one, so the parentheses only balance across the whole sequence of writes.
                WriteLiteral(");\n            $div.registerForm(\"mediaBrowserTabs\", ");
#nullable restore
#line 55 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
                                                   Write(Html.DynamicForm<object>("~/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserTabs.cshtml"));

#line default
#line hidden
#nullable disable
                WriteLiteral(");\n            $div.registerForm(\"mediaBrowserThumbnail\", ");
#nullable restore
#line 56 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
                                                       Write(Html.DynamicForm<MediaBrowserFileThumbnailerModel>("~/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserThumbnail.cshtml"));

#line default
#line hidden
#nullable disable
                WriteLiteral(");\n            $div.registerForm(\"mediaBrowserDetails\", ");
#nullable restore
#line 57 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
                                                    Write(Html.DynamicForm<MediaBrowserFileModel>("~/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetails.cshtml"));

#line default
#line hidden
#nullable disable
                WriteLiteral(");\n            $div.registerForm(\"mediaBrowserDetailsTabs\", ");
#nullable restore
#line 58 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
                                                          Write(Html.DynamicForm<object>("~/Portal/Views/CmsMediaLibrary/Forms/MediaBrowserDetailsTabs.cshtml"));

#line default
#line hidden
#nullable disable
                // The overlay-panel handler closes the overlay when no form is passed and
                // otherwise sizes the form: with a body 1050 pixels wide and large false, (1050 -
                // 50) * 0.5 = 500 gives form-width 600, while large true gives 900 and clears
                // form-width; after the panel is shown it toggles the large class and fires a
                // window resize 200 ms later.
                WriteLiteral(@");

            $div.on(""overlay-panel"", function(event, $form, large) {
                event.preventDefault();
                event.stopPropagation();
                
                if (!$form) {
                    $details.toggleClass(""large"", false).trigger(""close"");
                } else {
                    // Set expected size
                    var width = ($(""body"").width() - 50) * (large ? 0.9 : 0.5);
                    if (width <= 400) {
                        $form.attr(""form-width"", 400);
                    } else if (width <= 600) {
                        $form.attr(""form-width"", 600);
                    } else if (width <= 800) {
                        $form.attr(""form-width"", 800);
                    } else {
                        $form.attr(""form-width"", null);
                    }
                    
                    $details.trigger(""show"", [$form, function () { 
                        $details.toggleClass(""large"", large === true);
                        setTimeout(func");
                // Continues the same script text, so "func" at the end of the previous literal and
                // "tion" here form one word in the output; the tabs allow thumbnail, download and
                // delete but not close, and the close handler cancels the event.
                WriteLiteral(@"tion () { $(window).trigger(""resize""); }, 200);
                    }]);
                }
            });            

            $div.resolveForm(""mediaBrowserTabs"").then(mediaBrowserTabs => {
                var $mediaBrowserTabs = mediaBrowserTabs.create({
                    allowThumbnail: true,
                    allowDownload: true,
                    allowDelete: true,
                    allowClose: false,
                    events: {
                        close:function (event, data) {
                            event.preventDefault();
                            event.stopPropagation();
                            return false;
                        },
                        selected: function (event, data, $li) {
                            event.preventDefault();
                            event.stopPropagation();
                            
                            $div.resolveForm(""mediaBrowserDetailsTabs"").then(mediaBrowserDetails => {
                                app.ajax({
                                    url: """);
#nullable restore
#line 109 "/Portal/Views/CmsMediaLibrary/MediaLibrary.cshtml"
                                     // Resolves the URL of the MediaDetails action on
                                     // MediaBrowserController on the server; the null cast to
                                     // MediaBrowserFileModel only fixes which action signature the
                                     // expression refers to.
                                     Write(Url.Action<MediaBrowserController>(c => c.MediaDetails((MediaBrowserFileModel)null)));

#line default
#line hidden
#nullable disable
                // Sends only FkMediaLibrary from the selected item; when the response's Succes
                // flag is false an error box shows the returned Error or the generic unknown-error
                // message and the details are not opened.
                WriteLiteral(@""",
                                    data: {
                                        FkMediaLibrary: data.FkMediaLibrary
                                    }
                                }).then(request => {
                                    if (!request.response.Succes) {
                                        app.alertBox(""Oops"", (request.response.Error || app.messages.UnknownError), ""error"");  
                                        return false;
                                    }

                                    var data = request.response.Data;
                                    var $mediaBrowserDetails = mediaBrowserDetails.create({
                                        data: data,
                                        events: {
                                            close: function (event, data) {
                                                event.preventDefault();
                                                event.stopPropagation();

                                                if (data) {
       ");
                // On close, any data handed back replaces the selected list item's data source and
                // the overlay is closed by triggering overlay-panel with null; the details open
                // with large set to false, so the half-width sizing applies.
                WriteLiteral("                                             $li.dataSource(data);\n                                                }\n\n                                                $div.trigger(\"overlay-panel\", [null]);\n                                            }\n                                        }\n                                    });\n                                     \n                                    $div.trigger(\"overlay-panel\", [$mediaBrowserDetails, false]);  \n                                });\n                            });\n                        }\n                    }\n                });\n                \n                $container.append($mediaBrowserTabs);\n            });\n        });\n    ");
            }
            );
            // A fresh script tag helper is created, attached to the current context and given its
            // Type from the shared static attribute before the runner executes it.
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_0.Value;
            // Adds the same attribute to the element so it still appears in the rendered script
            // tag.
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no tag helper replaced the content, this runs the body delegate so the script
            // text is produced and stored as the element's content.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished script element, with its content, into the page.
            Write(__tagHelperExecutionContext.Output);
            // Ends the scope opened by Begin and restores the enclosing context; every Begin must
            // be matched by one End.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the outer div that was opened before the script element.
            WriteLiteral("\n</div>\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled by injection before ExecuteAsync runs; RequestContext
        /// supplies the unique id, Url builds the MediaDetails address and Html writes the scripts
        /// and forms.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public QuaraNo.Cms.CmsRequestContext RequestContext { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
