/*
 * Runs the MediaBrowser API end to end through the shared host: uploading and adding files,
 * overview paging, reading details, saving tags, searching tags, deleting, downloading, the about
 * report and the role check. All tests share one database and one media folder, and nothing is
 * reset between them. So the assertions are relative: counts taken before and after, the last
 * items of the overview, or ids that AddMedia returns.
 */
using System.Net;
using System.Net.Http.Json;
using Newtonsoft.Json.Linq;
using QuaraNo.Orm.Entities;
using Xunit;

namespace QuaraNo.Cms.MediaBrowser.Tests;

[Collection("Host")]
public class MediaBrowserControllerTests
{
    private readonly HostFixture _host;

    public MediaBrowserControllerTests(HostFixture host)
    {
        _host = host;
    }

    [Fact]
    public async Task UploadedFilesBecomeMediaInTheirFolders()
    {
        byte[] text = "plain text"u8.ToArray();
        List<uint> ids = await _host.AddMedia(("photo.png", HostFixture.Png(64, 48)), ("notes.txt", text));

        // A media file is stored under a folder named by its id modulo 256 in uppercase
        // hexadecimal, then by its id: id 300 gives 300 % 256 = 44, which is "2C", so the path is
        // library/2C/300.
        string Folder(uint id) => Path.Combine(_host.MediaPath, "library", (id % 256).ToString("X"), id.ToString());
        Assert.True(File.Exists(Path.Combine(Folder(ids[0]), "photo.png")));
        Assert.Equal(text, File.ReadAllBytes(Path.Combine(Folder(ids[1]), "notes.txt")));

        JObject details = await _host.Post("MediaDetails", new { FkMediaLibrary = ids[0] });
        Assert.Equal(64, (int)details["Data"]["ImageWidth"]);
        Assert.Equal("image/png", (string)details["Data"]["Mimetype"]);
    }

    [Fact]
    public async Task UploadWithoutFilesAnswersThePlainResponse()
    {
        // The form has no "FileUpload" part, only a field named "Other", so the upload holds no
        // files.
        HttpResponseMessage response = await _host.Client.PostAsync(HostFixture.Api + "UploadTempFile", new MultipartFormDataContent { { new StringContent("x"), "Other" } });
        JObject result = JObject.Parse(await response.Content.ReadAsStringAsync());
        Assert.False((bool)result["Succes"]);
        Assert.Equal(JTokenType.Null, result["Data"].Type);
    }

    [Fact]
    public async Task AddingAnUnknownTemporaryFileCreatesNothing()
    {
        int before = (await _host.Post("Overview", new { Page = 1, PageSize = 10000 }))["Data"].Count();
        JObject upload = await _host.Upload(("a.txt", "a"u8.ToArray()));
        // The second entry points its temporary name outside the temporary folder. The whole
        // request must be rejected with 400, and the valid first entry must not be added either,
        // which the unchanged count checks.
        var files = new JArray(upload["Data"][0], new JObject { ["Filename"] = "b.txt", ["TemporaryFilename"] = "../cms.db" });

        await _host.Post("AddFiles", new { Files = files }, HttpStatusCode.BadRequest);
        Assert.Equal(before, (await _host.Post("Overview", new { Page = 1, PageSize = 10000 }))["Data"].Count());
    }

    [Fact]
    public async Task OverviewPagesInCreationOrder()
    {
        await _host.AddMedia(("p1.txt", "1"u8.ToArray()), ("p2.txt", "2"u8.ToArray()), ("p3.txt", "3"u8.ToArray()));
        int total = (await _host.Post("Overview", new { Page = 1, PageSize = 10000 }))["Data"].Count();

        // Page (total + 1) / 2 of size 2 is the last page: a total of 7 gives page 4, holding item
        // 7 only, and a total of 8 gives page 4, holding items 7 and 8.
        JObject last = await _host.Post("Overview", new { Page = (total + 1) / 2, PageSize = 2 });
        JToken item = last["Data"].Last;
        Assert.Equal(total % 2 == 0 ? 2 : 1, last["Data"].Count());
        Assert.Equal("p3.txt", (string)item["Filename"]);
        Assert.Equal("text/plain", (string)item["Mimetype"]);
        Assert.NotNull(item["FkMediaLibrary"]);
        Assert.NotNull(item["Thumbnail"]);
    }

    [Fact]
    public async Task DetailsAnswerErrorsForMissingAndUnknownIds()
    {
        // A body without an id answers 400, while an id that does not exist answers 200; both have
        // Succes false.
        JObject missing = await _host.Post("MediaDetails", new { }, HttpStatusCode.BadRequest);
        Assert.False((bool)missing["Succes"]);

        JObject unknown = await _host.Post("MediaDetails", new { FkMediaLibrary = 999999 });
        Assert.False((bool)unknown["Succes"]);
    }

    [Fact]
    public async Task SavedDetailsComeBackWithSlimDistinctTags()
    {
        uint id = (await _host.AddMedia(("tagged.png", HostFixture.Png(10, 10))))[0];

        await _host.Post("MediaSaveDetails", new { FkMediaLibrary = id, Tags = new[] { "old tag", "kept" } });
        // The second save replaces the tags. "old tag" is dropped, " kept " is trimmed, the inner
        // spaces of "new   one" collapse to one, and the duplicate that results is removed. The
        // Gravity sent as the string "7" comes back as the number 7.
        JObject saved = await _host.Post("MediaSaveDetails", new { FkMediaLibrary = id, Description = "A test", Gravity = "7", Tags = new[] { " kept ", "new   one", "new one" } });

        JToken data = saved["Data"];
        Assert.True((bool)saved["Succes"]);
        Assert.Equal("A test", (string)data["Description"]);
        Assert.Equal(7, (int)data["Gravity"]);
        Assert.Equal(new[] { "kept", "new one" }, data["Tags"].Select(t => (string)t));
        // Details read afterwards must equal the data the save answered, field for field.
        Assert.Equal(data.ToString(), (await _host.Post("MediaDetails", new { FkMediaLibrary = id }))["Data"].ToString());
    }

    [Fact]
    public async Task SearchTagsFindsTagsContainingTheText()
    {
        uint id = (await _host.AddMedia(("search.txt", "s"u8.ToArray())))[0];
        await _host.Post("MediaSaveDetails", new { FkMediaLibrary = id, Tags = new[] { "Landscape", "portrait" } });

        // The search text is trimmed to "scap", which "Landscape" contains and "portrait" does
        // not.
        JObject found = await _host.Post("SearchTags", new { search = "  scap " });
        Assert.Equal(new[] { "Landscape" }, found["Data"].Select(t => (string)t));

        JObject blank = await _host.Post("SearchTags", new { search = "  " });
        Assert.True((bool)blank["Succes"]);
        Assert.Equal(JTokenType.Null, blank["Data"].Type);
    }

    [Fact]
    public async Task DeleteRemovesRecordAttachmentsAndFile()
    {
        uint id = (await _host.AddMedia(("gone.txt", "g"u8.ToArray())))[0];
        string file = Path.Combine(_host.MediaPath, "library", (id % 256).ToString("X"), id.ToString(), "gone.txt");
        // A node link is written straight into the database through EntityHelper, outside the API,
        // so the test can check that delete removes attachments too.
        using (EntityHelper entityHelper = EntityHelper.Create())
            entityHelper.Execute("INSERT INTO node_media (fk_node, fk_cms_media_library) VALUES (7, @p0)", id);

        Assert.True((bool)(await _host.Post("MediaDelete", new { FkMediaLibrary = id }))["Succes"]);

        Assert.False(File.Exists(file));
        Assert.False((bool)(await _host.Post("MediaDetails", new { FkMediaLibrary = id }))["Succes"]);
        using (EntityHelper entityHelper = EntityHelper.Create())
            Assert.Equal(0L, entityHelper.Scalar("SELECT COUNT(*) FROM node_media WHERE fk_cms_media_library = @p0", id));
        // Deleting an id that is already gone answers 500 with Succes false.
        JObject again = await _host.Post("MediaDelete", new { FkMediaLibrary = id }, HttpStatusCode.InternalServerError);
        Assert.False((bool)again["Succes"]);
    }

    [Fact]
    public async Task DownloadStreamsTheFileWithoutRoleCheck()
    {
        byte[] content = "download me"u8.ToArray();
        uint id = (await _host.AddMedia(("report.txt", content)))[0];

        string redirect = (string)(await _host.Post("MediaDownload", new { FkMediaLibrary = id }))["Redirect"];
        // The role "None" still gets the file, which shows the download URL is not role-checked; a
        // path with an unknown key answers 404.
        HttpResponseMessage download = await _host.AsUser("None", () => _host.Client.GetAsync(redirect));

        Assert.Equal(content, await download.Content.ReadAsByteArrayAsync());
        Assert.Equal("report.txt", download.Content.Headers.ContentDisposition.FileName);
        Assert.Equal(HttpStatusCode.NotFound, (await _host.Client.GetAsync(HostFixture.Api + "MediaBrowser/Download/nokey/report.txt")).StatusCode);
    }

    [Fact]
    public async Task DownloadOfAMissingFileIsNotFound()
    {
        uint id = (await _host.AddMedia(("lost.txt", "l"u8.ToArray())))[0];
        string redirect = (string)(await _host.Post("MediaDownload", new { FkMediaLibrary = id }))["Redirect"];
        // The record stays but its file is removed from disk, so both the MediaDownload call and
        // the URL taken earlier must answer 404.
        File.Delete(Path.Combine(_host.MediaPath, "library", (id % 256).ToString("X"), id.ToString(), "lost.txt"));

        await _host.Post("MediaDownload", new { FkMediaLibrary = id }, HttpStatusCode.NotFound);
        Assert.Equal(HttpStatusCode.NotFound, (await _host.Client.GetAsync(redirect)).StatusCode);
    }

    [Fact]
    public async Task AboutReportsTheLibraryBasePath()
    {
        JObject about = JObject.Parse(await _host.Client.GetStringAsync("/cms/about"));
        // "$..basePath" searches the whole about document at any depth for a basePath property.
        Assert.Equal(Path.Combine(_host.MediaPath, "library"), (string)about.SelectToken("$..basePath"));
    }

    [Fact]
    public async Task ActionsRequireARole()
    {
        // Without a media role the action answers 403, while "ThemeManager" is enough to get 200.
        HttpResponseMessage response = await _host.AsUser("None", () => _host.Client.PostAsync(HostFixture.Api + "Overview", JsonContent.Create(new { Page = 1 })));
        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);

        response = await _host.AsUser("ThemeManager", () => _host.Client.PostAsync(HostFixture.Api + "Overview", JsonContent.Create(new { Page = 1 })));
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
    }
}
