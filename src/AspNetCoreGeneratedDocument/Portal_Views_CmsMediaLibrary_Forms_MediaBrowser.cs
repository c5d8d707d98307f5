/*
 * Renders a media library browser: a form holding reload, clear-filter and upload buttons, a query
 * box and an empty card list, followed by a script block that runs the list in the browser.
 * Server-side values are spliced between literal HTML and JavaScript: script requirements, a
 * selector for the form, controller action URLs and a list-builder call. Each of them must
 * therefore read as valid JavaScript where it lands. In the browser, pages of files come from the
 * Overview action and each file becomes a card; its thumbnail loads lazily through an
 * IntersectionObserver when one exists, and its icons post the card's data to select, delete,
 * download or link handlers. The form and script tag helpers run in nested scopes, the script
 * scope opened and closed inside the form's body.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Diagnostics;
    using global::Microsoft.AspNetCore.Mvc.ModelBinding;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.Routing;
    using global::Microsoft.AspNetCore.Razor;
    using global::Microsoft.Extensions.Caching.Memory;
    using global::Microsoft.Extensions.Localization;
    using global::System.Text.Encodings.Web;
    #line 3 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
    using System;
    
    #line default
    #line 1 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
    
    #line default
    #line 2 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
    
    #line default
    #line 4 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;
    
    #line default
    #line 5 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    
    #line default
    #line 1 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms;
    
    #line default
    #line 2 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.Controllers;
    
    #line default
    #line 3 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.Clauses;
    
    #line default
    #line 4 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.Services;
    
    #line default
    #line 5 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.Views;
    
    #line default
    #line 6 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.Portal;
    
    #line default
    #line 7 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.Html;
    
    #line default
    #line 8 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.Models;
    
    #line default
    #line 9 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.Sessions;
    
    #line default
    #line 10 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.Users;
    
    #line default
    #line 11 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.Users.Permissions;
    
    #line default
    #line 12 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Common.Collections;
    
    #line default
    #line 13 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Common.Extensions;
    
    #line default
    #line 14 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Common.IO;
    
    #line default
    #line 15 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Common.Mimetype;
    
    #line default
    #line 16 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Common.Velocity;
    
    #line default
    #line 17 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Common.Imaging;
    
    #line default
    #line 18 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Common.Lucene.Enums;
    
    #line default
    #line 19 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Common.Lucene.Models;
    
    #line default
    #line 20 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.MediaBrowser;
    
    #line default
    #line 21 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.MediaBrowser.Common;
    
    #line default
    #line 22 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.MediaBrowser.Controllers;
    
    #line default
    #line 23 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\_ViewImports.cshtml"
    using global::QuaraNo.Cms.MediaBrowser.Controllers.Helpers;
    
    #line default
    // Metadata attributes pair this page with its view path and SHA-256 hashes of its sources for
    // the Razor hosting layer; the hashes are opaque values, not settings.
    // CreateNewOnMetadataUpdate tells hot reload to swap in a new type rather than edit this one
    // in place.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"09de98a0cc0cc0ed33b119538e4b1f1078eb2b7c20d12393c34ac2ca2d341e5b", @"/Portal/Views/CmsMediaLibrary/Forms/MediaBrowser.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"a6d1d9da3917b8df00b7f578e5662644bba29e3f544a03b8bc10659a96b898e2", @"/Portal/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Portal/Views/CmsMediaLibrary/Forms/MediaBrowser.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Portal_Views_CmsMediaLibrary_Forms_MediaBrowser : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<QuaraNo.Cms.MediaBrowser.Common.MediaLibraryAutoloadModel.MediaLibraryFilter>
    #nullable disable
    {
        #line hidden
        /// <summary>
        /// Holds the context of whichever tag helper scope is open: Begin for the form sets it,
        /// Begin for the nested script replaces it, and each End hands back the enclosing context.
        /// After the script's End it again refers to the form's context, which the code at the end
        /// of ExecuteAsync configures and writes.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// One runner per page instance executes every helper added to the current context when
        /// RunAsync is awaited.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Backing field for the lazily built scope manager; stays null until the first scope is
        /// opened.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            // Built on first use so the manager captures this page's StartTagHelperWritingScope
            // and EndTagHelperWritingScope, letting each scope's body write into its own buffer
            // rather than straight to the page output.
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Helper instances are recreated by CreateTagHelper on each run of ExecuteAsync and kept
        /// in fields only so the configuration steps after each Begin can reach them.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
        /// <summary>
        /// Static and shared by every instance: it is assigned to the script helper's Type and also
        /// recorded as an output attribute, so the script tag carries type="text/javascript".
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "text/javascript", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Plain HTML class attribute for the form; wrapping the value in HtmlString writes it
        /// as-is without further encoding.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("editor"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 1998
        /// <summary>
        /// Writes three script requirements, then opens the form scope. The lambdas given to Begin
        /// do not run where they appear: each body executes only when its scope's content is
        /// requested, either by a helper asking for child content or by SetOutputContentAsync. The
        /// whole form body, nested script scope included, is therefore written while the form's
        /// helpers run near the end of this method.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (8,2)-(8,52) 6 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
// Writes whatever RequiresScript returns for each client script value; these three writes come
// before the form, so anything they emit precedes the script block rendered inside it.
Write(Html.RequiresScript(eClientScript.PortalUtilities));

#line default
#line hidden
#nullable disable
            // Newlines between the pieces only shape the HTML output.
            WriteLiteral("\n");
#nullable restore
#line (9,2)-(9,55) 6 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
Write(Html.RequiresScript(eClientScript.BootstrapSweetAlert));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
#nullable restore
#line (10,2)-(10,42) 6 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
Write(Html.RequiresScript(eClientScript.Common));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
            // Opens the form scope as a paired start and end tag; the third argument is an opaque
            // identifier for this scope, and the async lambda is the form body.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "09de98a0cc0cc0ed33b119538e4b1f1078eb2b7c20d12393c34ac2ca2d341e5b10292", async() => {
                // Static markup for the filter bar. The script finds bttnRefresh, bttnTrash and
                // bttnUpload with $form.find, so these ids only need to be unique inside this form
                // for its handlers to bind.
                WriteLiteral("\n    <div class=\"panel\">\n        <div class=\"scroll-panel\">\n            <div class=\"filter\">\n                <div class=\"flex-row flex-row-margin-bottom\">\n                    <div class=\"shrink\">\n                        <div class=\"button-bar\">\n                            <a href=\"#\" id=\"bttnRefresh\" title=\"Reload\"><i class=\"icon-cw\"></i></a>\n                            <a href=\"#\" id=\"bttnTrash\" title=\"Clear filter\"><i class=\"icon-trash\"></i></a>\n                            <a href=\"#\" id=\"bttnUpload\" title=\"Upload\"><i class=\"icon-upload-cloud\"></i></a>\n                        </div>\n                    </div>\n                    \n                    <div class=\"shrink\">\n                        <div class=\"button-bar\">\n                            ");
#nullable restore
#line (30,29)-(30,131) 3 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
// Writes the query input for the model's Query property. The script's Enter handler looks up
// #Query inside the form, so the id this helper emits has to match for Enter to trigger a search.
Write(Html.CmsTextBox(m => m.Query, new { placeholder = "Query" }));

#line default
#line hidden
#nullable disable
                // Closes the filter bar and writes the empty ul.flexboxes list, which the script
                // fills page by page through the auto-load helper; the page size set at the end of
                // the script is 4*15.
                WriteLiteral("\n                            <i class=\"icon-search\"></i>\n                        </div>\n                    </div>\n                \n                    <div></div>\n                </div>\n            </div>\n\n            <ul class=\"flexboxes columns4 rss-card-view\"></ul>\n        </div>\n    </div>\n\n    ");
                // Opens the script tag scope nested inside the form body; until its End below, the
                // execution context field points at this scope.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "09de98a0cc0cc0ed33b119538e4b1f1078eb2b7c20d12393c34ac2ca2d341e5b12002", async() => {
                    // Starts the strict-mode script inside a jQuery ready handler, so it runs
                    // after the document is parsed; the next write completes the selector string
                    // for $form.
                    WriteLiteral(@"
        ""use strict"";

        $(function () {
            var $form = $(""");
#nullable restore
#line (94,30)-(94,62) 3 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
// The value is written inside a double-quoted jQuery selector, so $form is whatever element it
// matches, and $ul, the buttons and #Query are all looked up relative to it.
Write(Html.ScriptUID());

#line default
#line hidden
#nullable disable
                    // Feature flags default to thumbnail links off and download and delete on. A
                    // flag changes only when the options object has that own property, and then
                    // any falsy value turns it off. For example, {allowDelete: 0} or {allowDelete:
                    // undefined} disables delete, while options lacking allowDelete leave it on.
                    // The upload element gets its URL from the next write.
                    WriteLiteral(@""");
            var $ul = $form.find(""ul.flexboxes"");
            var options = $form.formHandler().options;
            var inOverlay = $form.inOverlay();

            var allowThumbnail = false;
            var allowDownload = true;
            var allowDelete = true;
            
            if (options && options.hasOwnProperty(""allowThumbnail""))
                allowThumbnail = options.allowThumbnail || false;            
            if (options && options.hasOwnProperty(""allowDownload""))
                allowDownload = options.allowDownload || false;          
            if (options && options.hasOwnProperty(""allowDelete""))
                allowDelete = options.allowDelete || false;
            
            $form.find(""#bttnUpload"").uploadElement({
                url: """);
#nullable restore
#line (117,22)-(117,85) 3 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
// URL of the upload action that receives the raw files; the lambda only names the action.
Write(Url.Action<QuaraNo.Cms.MediaBrowser.Controllers.MediaBrowserController>(c => c.UploadTempFile(null)));

#line default
#line hidden
#nullable disable
                    // Dropped files are accepted on the form itself when it sits in an overlay,
                    // and on the whole body otherwise. singleFileUploads false sends a multi-file
                    // selection in one request. After upload, response.Data is posted as files to
                    // the next URL, and the list reloads only if that post reports success.
                    WriteLiteral(@""",
                dropZone: inOverlay ? $form : $(""body""),
                singleFileUploads: false,
                onDone: function (response) {                    
                    app.ajax({
                        url: """);
#nullable restore
#line (122,30)-(122,78) 3 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
// URL of the action that takes the uploaded files into the library.
Write(Url.Action<QuaraNo.Cms.MediaBrowser.Controllers.MediaBrowserController>(c => c.AddFiles(null)));

#line default
#line hidden
#nullable disable
                    // buildThresholdList yields 0.05, 0.10 … 1.00 for i = 1..20, then appends 0,
                    // so the observer fires at each 5% step and again once an item leaves.
                    // rootMargin 35% stretches the form's viewport vertically, so cards start
                    // loading just before they scroll in. The imgset attribute marks a card whose
                    // image load has begun, so later intersections only toggle visible and zIndex.
                    // Reading clientHeight forces layout before the class change takes effect.
                    // updateItem stores the thumbnail in data-src only when the observer exists;
                    // otherwise it sets the background image at once and marks the card visible.
                    WriteLiteral(@""",
                        data: { 
                            files: response.Data
                        }
                    }).then(request => {
                        if (!request.response.Succes) {
                            app.alertBox(""Oops"", request.response.Error || app.messages.UnknownError, ""error"");  
                            return false;
                        }
                        
                        $ul.trigger(""reload"");
                    });
                },
            });

            var noImage = ""/Asset/image/empty.gif"";
            var hasObserver = 'IntersectionObserver' in window;

            function buildThresholdList() {
                let thresholds = [];
                let numSteps = 20;
            
                for (let i=1.0; i<=numSteps; i++) {
                    let ratio = i/numSteps;
                    thresholds.push(ratio);
                }
            
                thresholds.push(0);
                return thresholds;
            }
                        
            var observer = hasObserver 
                ? new IntersectionObserver(
                    (entries, observer) => {
                        entries.forEach(entry => {
                            var $item = $(entry.target),
                                visible = entry.intersectionRatio > 0;
                            
                            if (visible) {
                                if (!entry.target.hasAttribute('imgset')) {
                                    var imageUrl = $item.data(""src"");
                                    
                                    // Images should use the current protocol only
                                    var url = app.parseURL(imageUrl);
                                    url.protocol = """";
                                    imageUrl = url.toUrl();
              
                                    $item.attr(""imgset"", ""set""); // Don't trigger twice
                                    $item.addClass(""image-loading"");
                                    var imageLoad = new Image();
                                    imageLoad.addEventListener('load', function(event) { 
                                        $item.removeClass(""image-loading"")
                                            .attr(""title"", $item.data(""title""))
                                            .find(""div.img > div"")
                                            .css(""background-image"", ""url('{0}')"".format(imageUrl || noImage));
                                    });
                                    imageLoad.addEventListener('error', function(event) { 
                                        // console.log(""error loading image"", imageUrl, data);
                                       $item.removeClass(""image-loading"").addClass(""missing-image"");
                                       $item.find(""div.img > div"").css(""background-image"", null);
                                       $item.attr(""title"", ""File not found"");
                                       $item.find(""i.icon-download-cloud"").addClass(""hide"");
                                       $item.find(""i.icon-link"").addClass(""hide"");
                                    });
                                    imageLoad.src = imageUrl;
                                    // console.log(""loading"", imageUrl);
                                }
                                $item.addClass(""visible"");
                                $item[0].clientHeight;
                                $item[0].style.zIndex = 1; // IOS safari fix
                            } else {
                                $item.removeClass(""visible"");
                                $item[0].style.zIndex = null;
                            }
                        });
                    },
                    {     
                        root: $form[0],
                        rootMargin: ""35% 0px"",
                        threshold: buildThresholdList()
                    }
                ) 
                : null; 
            
            var overview = {
                onRenderView: function($item, data, autoload) {
                    overview.updateItem($item, data);  
                },
                updateItem: function($item, data) {
                    $item.removeClass(""autoload"").addClass(""card"");
                    
                    var $img = null, $a = null;
                    $item.empty()
                        .setDataSource(data)
                        .data(""src"", hasObserver ? data.Thumbnail : null)
                        .append($(""<div/>"").append(
                            $(""<div/>"").append(
                                $a = $(""<a/>"")
                                    .data(""title"", data && (data.Title || data.Filename))
                                    .setClick((e) => overview.selected.call(e.target, e))
                                    .append($(""<div class='img'/>"")
                                        .append($img = $(""<div/>"")
                                            .css(""background-image"", hasObserver ? null : ""url('{0}')"".format(data.Thumbnail || noImage))))
                                    .append($(""<div class='tit'/>"").append($(""<h2/>"").text(data.Filename)))
                                    .append($(""<div class='buttons'/>"").addClass(""flex-row"")
                                        .append($(""<div class='left'/>"")
                                            .append($(""<i class='icon-download-cloud'/>"").toggleClass(""hide"", !allowDownload).setClick((e) => overview.bttnDownload.call(e.target, e)))
                                            .append($(""<i class='icon-link'/>"").toggleClass(""hide"", !allowThumbnail).setClick((e) => overview.bttnLink.call(e.target, e))))
                                        .append($(""<div class='right'/>"")
                                            .append($(""<i class='icon-trash'/>"").toggleClass(""hide"", !allowDelete).setClick((e) => overview.bttnDelete.call(e.target, e)))
                                        )))
                        ));
                    
                    if (hasObserver) {
                        observer.observe($item[0]);
                    } else {
                        $item.addClass(""visible"");
                    }
                },
                selected: function (event) {
                    var $li = $(this).closest(""li"");
                    var data = $li.dataSource();
                    if (!data) return false;
                    $form.trigger(""selected"", [data, $li]);
                },
                bttnDelete: function (event) {
                    var $li = $(this).closest(""li"");
                    var data = $li.dataSource();
                    if (!data) return false;

                    app.debug && console.log(""bttnDelete"", this, event, data);
                    
                    app.alertBox({
                        title: ""Delete?"",   
                        text: ""Are you sure you want to delete this image? References to this image will break"",  
                        type: """);
#nullable restore
#line (170,31)-(170,52) 3 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
// Supplies the alert's type value for the delete confirmation. Like selected, bttnDownload and
// bttnLink, bttnDelete first resolves the card's li and its stored data source, and returns false
// without a request when there is none.
Write(SweetAlertIcon.Warning);

#line default
#line hidden
#nullable disable
                    // The callback runs only when the user confirms; it posts the card's whole
                    // data source to the delete URL written next. closeOnConfirm true closes the
                    // dialog as soon as it is confirmed.
                    WriteLiteral(@""",   
                        showCancelButton: true,   
                        confirmButtonColor: ""#DD6B55"",   
                        confirmButtonText: ""Yes, delete it!"",   
                        closeOnConfirm: true 
                    }, function(){  
                        app.ajax({
                            url: """);
#nullable restore
#line (176,34)-(176,255) 3 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
// URL of the delete action.
Write(Url.Action<QuaraNo.Cms.MediaBrowser.Controllers.MediaBrowserController>(c => c.MediaDelete(null)));

#line default
#line hidden
#nullable disable
                    // On success the card is only marked deleted and disabled; it stays in the
                    // list until the next reload. A failed response shows its Error text, or the
                    // generic unknown-error message when that is empty. bttnDownload then posts
                    // the card data to the download URL written next.
                    WriteLiteral(@""",
                            data: data
                        }).then(request => {
                            if (!request.response.Succes) {
                                app.alertBox(""Oops"", (request.response.Error || app.messages.UnknownError), ""error"");  
                                return false;
                            }
                            
                            $li.addClass(""deleted"").addClass(""disabled"");
                        });
                    })
                },
                bttnDownload: function (event) {
                    var data = $(this).closest(""li"").dataSource();
                    if (!data) return false;

                    app.debug && console.log(""bttnDownload"", this, event, data);
                    
                    app.ajax({
                        url: """);
#nullable restore
#line (195,30)-(195,253) 3 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
// URL of the download action.
Write(Url.Action<QuaraNo.Cms.MediaBrowser.Controllers.MediaBrowserController>(c => c.MediaDownload(null)));

#line default
#line hidden
#nullable disable
                    // A successful download response carries a Redirect value handed to
                    // downloadInlineOrAttached. bttnLink raises change-tab on the form with the
                    // media-thumbnail tab name, false and the card data. autoLoadMoreFilter then
                    // ties the form's filter to $ul, with bttnRefresh as the search button.
                    // bttnTrash fills the form handler with an empty object and searches, and
                    // Enter (key code 13) in #Query also searches.
                    WriteLiteral(@""",
                        data: data
                    }).then(request => {
                        if (!request.response.Succes) {
                            app.alertBox(""Oops"", request.response.Error || app.messages.UnknownError, ""error"");  
                            return false;
                        }
                        
                        app.downloadInlineOrAttached(request.response.Redirect);
                    });
                },
                bttnLink: function (event) {
                    var data = $(this).closest(""li"").dataSource();
                    if (!data) return false;

                    app.debug && console.log(""bttnLink"", this, event, data);
                    
                    $form.trigger(""change-tab"", [""media-thumbnail"", false, data]);
                }
            };
            
            $form.autoLoadMoreFilter({
                element: $ul,
                searchButton: $form.find(""#bttnRefresh"")
            });
            
            $form.find(""#bttnTrash"").setClick(() => {
                $form.formHandler().fill({});
                $form.trigger(""search"");
            })
            
            $form.find(""#Query"").on(""keypress"", function (e) {
                if (e.which === 13) {
                    $form.trigger(""search"");
                }
            });
            
            ");
#nullable restore
#line (288,13)-(307,58) 3 "C:\Program Files (x86)\QuaraNo\CMS\MediaBrowser\Portal\Views\CmsMediaLibrary\Forms\MediaBrowser.cshtml"
// Writes a JavaScript expression built by the list helper. The three template lambdas emit raw
// identifiers ($ul, $form and overview.onRenderView), so the rendered call refers to the script's
// local variables and must stay inside the same function as they are. SetUniqueField is given
// FkMediaLibrary, pages come from the Overview action, and InitialLoad(false) pairs with the
// explicit reload issued after the page size is set.
Write(Html.AutoLoadMoreForm<MediaBrowserFileModel>(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
    // Redirects writes into the template's writer so the literal identifier lands in the template
    // result, then PopWriter restores the page's writer; the other two templates below follow the
    // same pattern.
    PushWriter(__razor_template_writer);
    WriteLiteral("$ul");
    PopWriter();
}))
                .InitialLoad(false)
                .SetLayout(QuaraNo.Cms.Html.AutoloadMoreLayout.RowsPerColumn)
                .SetUniqueField(m => m.FkMediaLibrary)
                .ScrollElementSelector(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
    PushWriter(__razor_template_writer);
    // The scroll element is the form itself, the same element the observer uses as its root.
    WriteLiteral("$form");
    PopWriter();
}))
                .AddHeader(false)
                .ParentClass("")
                .Action<QuaraNo.Cms.MediaBrowser.Controllers.MediaBrowserController>(Url, c => c.Overview(null))
                .OnRenderView(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
    PushWriter(__razor_template_writer);
    // Each page item is drawn by overview.onRenderView, which delegates to updateItem to build the
    // card.
    WriteLiteral("overview.onRenderView");
    PopWriter();
}))
                .Render());

#line default
#line hidden
#nullable disable
                    // Ends the expression, then sets the pager's page size to 4*15 = 60 items and
                    // triggers reload, so the reload runs with 60 as the page size.
                    WriteLiteral(";\n                \n            $ul.data(\"autoloadmore\").pager.pagesize = 4*15;\n            $ul.trigger(\"reload\");\n        });\n    ");
                }
                );
                // Configures the script tag: the helper is created and added to the current script
                // context, its Type is taken from the shared attribute, and that attribute is
                // recorded so it appears in the output.
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_0.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                // Runs the script helper. If no helper replaced the content, SetOutputContentAsync
                // runs the script body lambda to produce it; the finished tag is then written into
                // the form body's buffer.
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                // End closes the script scope and hands back the form's context. Without it, the
                // form code after SetOutputContentAsync would write and close the script's context
                // instead of the form's.
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\n");
            }
            );
            // Form scope setup: FormTagHelper and RenderAtEndOfFormTagHelper are created and added
            // to the form's context along with the class="editor" attribute, before the body has
            // run.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            // Runs both form helpers; the body lambda, with its nested script scope, executes when
            // its content is requested here or by SetOutputContentAsync below.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the completed form tag to the page and closes the outermost scope.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject properties are filled by the page activator from dependency injection before
        /// ExecuteAsync runs; the default! initializers only quiet nullability warnings until then.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::QuaraNo.Cms.CmsRequestContext RequestContext { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Url builds every controller action URL written into the script, including the Overview
        /// action handed to the list builder.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Html is typed to the filter model, so the m =&gt; m.Query expression in the query box
        /// binds to MediaLibraryFilter.Query.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<QuaraNo.Cms.MediaBrowser.Common.MediaLibraryAutoloadModel.MediaLibraryFilter> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
