/*
 * Tests the search index behind the Overview action and the MediaLibraryMutationHandler that keeps
 * it current. Adding media, saving details and deleting through the API must show up at once in
 * filtered results. Rows written straight to the database appear only after a host restart
 * rebuilds the index. The handler's Query and HandleMutation methods are also called directly.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using QuaraNo.Cms.MediaBrowser.Common;
using QuaraNo.Cms.TrackMutations;
using QuaraNo.Orm.Entities;
using Xunit;

namespace QuaraNo.Cms.MediaBrowser.Tests;

[Collection("Host")]
public class SearchIndexTests
{
    private readonly HostFixture _host;

    public SearchIndexTests(HostFixture host)
    {
        _host = host;
    }

    /// <summary>
    /// Posts an Overview request for page 1 with up to 1000 entries and returns the filenames in
    /// result order.
    /// </summary>
    private async Task<List<string>> Filter(string query)
    {
        JObject result = await _host.Post("Overview", new { Page = 1, PageSize = 1000, Filter = new { Query = query } });
        return result["Data"].Select(i => (string)i["Filename"]).ToList();
    }

    [Fact]
    public async Task FilterFollowsCreateModifyAndDelete()
    {
        uint id = (await _host.AddMedia(("Harbour-Sunset.txt", "h"u8.ToArray())))[0];
        // The lower-case term finds the mixed-case filename, so matching ignores case and the part
        // after the hyphen is searchable.
        Assert.Equal(new[] { "Harbour-Sunset.txt" }, await Filter("sunset"));

        await _host.Post("MediaSaveDetails", new { FkMediaLibrary = id, Description = "Fishing boats at dusk", Tags = new[] { "Maritime" } });
        // A partial upper-case term matches the saved tag "Maritime", so terms match as prefixes.
        Assert.Equal(new[] { "Harbour-Sunset.txt" }, await Filter("MARIT"));
        // "fish" comes from the description and "harb" from the filename, so terms may match
        // different fields.
        Assert.Equal(new[] { "Harbour-Sunset.txt" }, await Filter("fish harb"));
        // An empty result here shows that every term must match.
        Assert.Empty(await Filter("fish mountain"));

        await _host.Post("MediaDelete", new { FkMediaLibrary = id });
        Assert.Empty(await Filter("sunset"));
    }

    [Fact]
    public async Task EmptyFilterListsAll()
    {
        await _host.AddMedia(("unfiltered.txt", "u"u8.ToArray()));
        JObject all = await _host.Post("Overview", new { Page = 1, PageSize = 1000 });
        // An empty query must return the same number of entries as a request with no filter at
        // all.
        Assert.Equal(all["Data"].Count(), (await Filter("")).Count);
    }

    [Fact]
    public async Task IndexIsRebuiltAtStartAcrossPages()
    {
        // Inserting rows with EntityHelper bypasses the API, so the index does not learn of them,
        // as the empty result below shows.
        using (EntityHelper entityHelper = EntityHelper.Create())
        {
            // The loop writes 131 rows: "other.txt" when i is -1, then rebuilt0.txt to
            // rebuilt129.txt.
            for (int i = -1; i < 130; i++)
                entityHelper.Execute("INSERT INTO media_library (filename, date_created, date_modified) VALUES (@p0, @p1, @p1)", i < 0 ? "other.txt" : $"rebuilt{i}.txt", DateTime.Now);
        }
        Assert.Empty(await Filter("rebuilt"));
        // Only the restart makes the 130 direct inserts searchable.
        _host.Restart();

        Assert.Equal(130, (await Filter("rebuilt")).Count);
        // With 130 matches and 100 per page, page 2 holds the remaining 30.
        JObject page = await _host.Post("Overview", new { Page = 2, PageSize = 100, Filter = new { Query = "rebuilt" } });
        Assert.Equal(30, page["Data"].Count());
    }

    [Fact]
    public async Task QueryAnswersTheIndexSyntax()
    {
        uint id = (await _host.AddMedia(("query-syntax.txt", "q"u8.ToArray())))[0];
        await _host.Post("MediaSaveDetails", new { FkMediaLibrary = id, Tags = new[] { "alpha", "beta" } });
        var handler = _host.Services.GetRequiredService<MediaLibraryMutationHandler>();

        // Query takes field-qualified terms joined by AND and returns file models that include
        // their tags.
        MediaBrowserFileModel found = Assert.Single(handler.Query("Tags:beta AND Filename:syntax"));
        Assert.Equal(id, found.FkMediaLibrary);
        Assert.Equal(new[] { "alpha", "beta" }, found.Tags);
        Assert.Empty(handler.Query("Tags:gamma"));
    }

    [Fact]
    public void MutationsOfOtherSourcesOrWithoutIdAreDeclined()
    {
        var handler = _host.Services.GetRequiredService<MediaLibraryMutationHandler>();
        using IServiceScope scope = _host.Services.CreateScope();
        var requestContext = new CmsRequestContext(new DefaultHttpContext { RequestServices = scope.ServiceProvider });

        // A mutation from another source is declined with false.
        Assert.False(handler.HandleMutation(requestContext, new TrackMutationModel { FkSource = handler.FkSource + 1, FkMutation = 1 }));
        // A mutation without an FkMutation id is declined too.
        Assert.False(handler.HandleMutation(requestContext, new TrackMutationModel { FkSource = handler.FkSource }));
        // A delete for an id that is not in the library is still accepted and returns true.
        Assert.True(handler.HandleMutation(requestContext, new TrackMutationModel { FkSource = handler.FkSource, FkMutation = 999999, TypeOfMutation = TypeOfMutation.Delete }));
    }
}
