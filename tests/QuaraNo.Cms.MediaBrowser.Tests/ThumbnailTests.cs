/*
 * Tests the thumbnail links produced by the MediaThumbail, MediaDetails and Overview actions and
 * by the UrlHelper Content overloads. A link has the form
 * /api/MediaBrowser/Image/<key>/<filename>. It must serve the requested size without a role check,
 * carry one day of public caching and keep working after a restart. Bad input must give 404. The
 * link's host follows CanonicalUrl, or the request's Host under the Caddy profile. Deleting a
 * medium must remove its cached thumbnail file. Images are generated with HostFixture.Png and
 * decoded with SkiaSharp to check their sizes.
 */
using System.Net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Entities;
using QuaraNo.Cms.MediaBrowser.Common;
using QuaraNo.Common.Imaging;
using SkiaSharp;
using Xunit;

namespace QuaraNo.Cms.MediaBrowser.Tests;

[Collection("Host")]
public class ThumbnailTests
{
    private readonly HostFixture _host;

    public ThumbnailTests(HostFixture host)
    {
        _host = host;
    }

    /// <summary>
    /// Fails unless the response is 200 with the expected media type (JPEG by default), then
    /// decodes the body.
    /// </summary>
    private async Task<SKBitmap> GetImage(string url, string mimetype = "image/jpeg")
    {
        HttpResponseMessage response = await _host.Client.GetAsync(url);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(mimetype, response.Content.Headers.ContentType.MediaType);
        return SKBitmap.Decode(await response.Content.ReadAsByteArrayAsync());
    }

    [Fact]
    public async Task ThumbnailLinkServesTheAskedSizeWithoutRoleCheckAndAfterRestart()
    {
        uint id = (await _host.AddMedia(("wide.png", HostFixture.Png(800, 400))))[0];

        // Resize keeps the aspect ratio: width 200 of an 800×400 source gives 200×100.
        JObject link = await _host.Post("MediaThumbail", new { FkMediaLibrary = id, Filename = "wide.png", Scaling = ThumbnailScaling.Resize, Width = "200", Quality = "80" });
        string url = (string)link["Redirect"];
        Assert.StartsWith("http://localhost/api/MediaBrowser/Image/", url);
        Assert.EndsWith("/wide.png", url);

        // The link is fetched as the user "None", so serving it needs no role.
        using (SKBitmap image = await _host.AsUser("None", () => GetImage(url)))
            Assert.Equal((200, 100), (image.Width, image.Height));
        // Replace removes the separator difference in the header's string form; 86400 seconds is
        // one day.
        Assert.Equal("public,max-age=86400", (await _host.Client.GetAsync(url)).Headers.CacheControl.ToString().Replace(", ", ","));

        // Without scaling or size options the link still works and serves 400×300 from the 2:1
        // source.
        string defaults = (string)(await _host.Post("MediaThumbail", new { FkMediaLibrary = id, Filename = "wide.png" }))["Redirect"];
        using (SKBitmap image = await GetImage(defaults))
            Assert.Equal((400, 300), (image.Width, image.Height));

        // The link built before the restart must still resolve afterwards.
        _host.Restart();
        using (SKBitmap image = await GetImage(url))
            Assert.Equal(200, image.Width);
    }

    [Fact]
    public async Task ThumbnailErrorsAreNotFound()
    {
        // The last argument is the expected status, so an unknown medium must yield 404.
        await _host.Post("MediaThumbail", new { FkMediaLibrary = 999999, Filename = "none.png" }, HttpStatusCode.NotFound);
        // Neither an unparsable key nor a bare Image path may produce anything but 404.
        Assert.Equal(HttpStatusCode.NotFound, (await _host.Client.GetAsync(HostFixture.Api + "Image/not-a-key/x.png")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await _host.Client.GetAsync(HostFixture.Api + "Image")).StatusCode);
    }

    [Fact]
    public async Task CaddyProfileTakesTheRequestsAddress()
    {
        uint id = (await _host.AddMedia(("proxied.png", HostFixture.Png(20, 20))))[0];
        var info = _host.Services.GetRequiredService<CmsApplicationInfo>();
        // CmsApplicationInfo is shared by the whole host, so the finally block puts the values
        // back for the other tests.
        info.CanonicalUrl = "https://cms.test";
        try
        {
            async Task<string> Link() => (string)(await _host.Post("MediaThumbail", new { FkMediaLibrary = id, Filename = "proxied.png" },
                request: r => r.Headers.Host = "portal.test:8443"))["Redirect"];

            // Under the default profile the link uses CanonicalUrl and ignores the request's Host.
            Assert.StartsWith("https://cms.test/api/MediaBrowser/Image/", await Link());
            info.ApplicationProfile = CmsApplicationProfile.Caddy;
            // Under Caddy the link takes the request's Host and port with the http scheme.
            Assert.StartsWith("http://portal.test:8443/api/MediaBrowser/Image/", await Link());
        }
        finally
        {
            info.CanonicalUrl = "";
            info.ApplicationProfile = CmsApplicationProfile.Default;
        }
    }

    [Fact]
    public async Task CardsCarryThumbnailsThatLoad()
    {
        List<uint> ids = await _host.AddMedia(("card.png", HostFixture.Png(500, 300)), ("card.txt", "t"u8.ToArray()));

        // An Accept header listing image/webp makes the card thumbnail WebP, 250×250 from a
        // 500×300 source.
        string webp = (string)(await _host.Post("MediaDetails", new { FkMediaLibrary = ids[0] }, request: r => r.Headers.Accept.ParseAdd("image/webp")))["Data"]["Thumbnail"];
        using (SKBitmap image = await GetImage(webp, "image/webp"))
            Assert.Equal((250, 250), (image.Width, image.Height));

        // TakeLast(2) relies on the two media just added being the last entries of the unfiltered
        // overview.
        JToken[] cards = (await _host.Post("Overview", new { Page = 1, PageSize = 10000 }))["Data"].TakeLast(2).ToArray();
        using (SKBitmap image = await GetImage((string)cards[0]["Thumbnail"], "image/jpeg"))
            Assert.Equal(250, image.Width);
        // The card reports the original image size, not the thumbnail size.
        Assert.Equal((500, 300), ((int)cards[0]["ImageWidth"], (int)cards[0]["ImageHeight"]));
        // A text file gets an empty thumbnail URL.
        Assert.Equal("", (string)cards[1]["Thumbnail"]);
    }

    [Fact]
    public async Task DeletingAMediumRemovesItsThumbnails()
    {
        uint id = (await _host.AddMedia(("cached.png", HostFixture.Png(30, 30))))[0];
        string thumbnail = (string)(await _host.Post("MediaDetails", new { FkMediaLibrary = id }))["Data"]["Thumbnail"];
        // The thumbnail URL starts with "/media/", and the rest is its file path under MediaPath.
        string file = Path.Combine(_host.MediaPath, thumbnail["/media/".Length..]);
        Assert.True(File.Exists(file));

        await _host.Post("MediaDelete", new { FkMediaLibrary = id });

        Assert.False(File.Exists(file));
    }

    [Fact]
    public async Task ContentHelpersGiveWorkingUrls()
    {
        uint id = (await _host.AddMedia(("content.png", HostFixture.Png(90, 60))))[0];
        using IServiceScope scope = _host.Services.CreateScope();
        // Wrapping a DefaultHttpContext with scoped services yields a UrlHelper outside a real
        // request.
        IUrlHelper url = new CmsRequestContext(new DefaultHttpContext { RequestServices = scope.ServiceProvider }).UrlHelper();

        string file = url.Content(new MediaBrowserFileModel { FkMediaLibrary = id, Filename = "content.png" });
        using (SKBitmap image = await GetImage(file, "image/png"))
            Assert.Equal(90, image.Width);
        // The entity path is library/<id mod 256 in hex>/<id>/<filename>; for example, id 300
        // gives library/2C/300/content.png.
        Assert.Equal(file, url.Content(new MediaEntity { Path = $"library/{id % 256:X}/{id}/content.png" }));
        var entity = new MediaLibraryEntity { Filename = "content.png" };
        entity.SetValue(MediaLibraryFields.Id, id);
        // Stretch ignores the aspect ratio, so the 90×60 source comes back as exactly 40×50.
        using (SKBitmap image = await GetImage(url.Content(entity, ThumbnailScaling.Stretch, 40, 50), "image/jpeg"))
            Assert.Equal((40, 50), (image.Width, image.Height));

        // Each Content overload returns an empty string for null.
        Assert.Equal("", url.Content((MediaBrowserFileModel)null));
        Assert.Equal("", url.Content((MediaEntity)null));
        Assert.Equal("", url.Content((MediaLibraryEntity)null, ThumbnailScaling.Crop, 1, 1));
    }
}
