/*
 * Integration tests that load the media library page through the shared host and check its HTML.
 * The first test checks that each script tag appears once and is served, reads the forms
 * registered by inline registerForm calls, and looks for the API action URLs and key inputs in
 * them. The second test checks that a user without a suitable role gets 403.
 */
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuaraNo.Cms.MediaBrowser.Tests;

/// <summary>
/// Classes in the xUnit "Host" collection share one HostFixture instance and do not run in parallel
/// with each other.
/// </summary>
[Collection("Host")]
public class MediaLibraryPageTests
{
    private readonly HostFixture _host;

    public MediaLibraryPageTests(HostFixture host)
    {
        _host = host;
    }

    [Fact]
    public async Task PageRendersItsFormsScriptsAndActionUrls()
    {
        string page = await _host.Client.GetStringAsync("/MediaLibrary/Index");

        // TrimStart lets leading whitespace from the view pass while still requiring the doctype
        // first.
        Assert.StartsWith("<!DOCTYPE html>", page.TrimStart());
        foreach (string script in new[] { "/lib/jquery/jquery.min.js", "/portal/portal.js", "/lib/clipboard/clipboard.min.js" })
        {
            // Assert.Single fails if a script is missing or included twice, for example by both
            // the layout and the page.
            Assert.Single(Regex.Matches(page, $"<script src=\"{script}\">"));
            Assert.Equal(HttpStatusCode.OK, (await _host.Client.GetAsync(script)).StatusCode);
        }

        // The lazy match stops at the first "});" followed by a newline, so each options object
        // must be on one line. Its "html" property is kept. ToDictionary throws on a repeated form
        // name.
        var forms = Regex.Matches(page, @"registerForm\(""(\w+)"", (\{.*?\})\);\n")
            .ToDictionary(m => m.Groups[1].Value, m => (string)JObject.Parse(m.Groups[2].Value)["html"]);
        Assert.Equal(new[] { "mediaBrowser", "mediaBrowserTabs", "mediaBrowserThumbnail", "mediaBrowserDetails", "mediaBrowserDetailsTabs" }, forms.Keys);
        // Each form's html must be a single form element whose script selects it through the
        // __FORMUID__ placeholder, with or without the "form" prefix.
        Assert.All(forms.Values, html => Assert.Matches(@"^\s*<form[^>]*>[\s\S]*\$\(""(form)?\[data-form-uid=__FORMUID__\]""\)[\s\S]*</form>\s*$", html));

        // Action URLs may sit in the page itself or inside any form's html, so both are searched
        // together.
        string html = string.Concat(forms.Values);
        foreach (string action in new[] { "Overview", "UploadTempFile", "AddFiles", "MediaDetails", "MediaSaveDetails", "MediaDelete", "MediaDownload", "SearchTags", "MediaThumbail" })
            Assert.Contains($"\"/api/MediaBrowser/{action}\"", page + html);
        Assert.Contains("$ul.autoLoadMore($.extend({\"initialLoad\":false,\"layout\":\"RowsPerColumn\",\"uniqueField\":\"FkMediaLibrary\"", forms["mediaBrowser"]);
        Assert.Contains("<input id=\"Query\" name=\"Query\"", forms["mediaBrowser"]);
        Assert.Contains("<input id=\"Tags\" name=\"Tags\"", forms["mediaBrowserDetails"]);
        Assert.Contains("<select id=\"Gravity\" name=\"Gravity\"><option value=\"0\">NorthWest</option>", forms["mediaBrowserDetails"]);
        Assert.Contains("<select id=\"Scaling\" name=\"Scaling\"><option value=\"\">(Crop)</option><option value=\"0\">Crop</option><option value=\"1\">Resize</option>", forms["mediaBrowserThumbnail"]);
        Assert.Contains("<label for=\"Quality\">Quality</label>", forms["mediaBrowserThumbnail"]);
        Assert.Contains("type: \"warning\"", forms["mediaBrowser"]);
    }

    [Fact]
    public async Task PageRequiresARole()
    {
        // The request is sent as the user "None", and the page must answer 403 rather than render.
        HttpResponseMessage response = await _host.AsUser("None", () => _host.Client.GetAsync("/MediaLibrary/Index"));
        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
    }
}
