/*
 * Starts the web program in-process through WebApplicationFactory and points it at a new temporary
 * data folder with a media folder inside it. The one host is shared by every test class in the
 * "Host" collection. Test parallelization is switched off for the whole assembly, so tests never
 * interleave on that shared host and its data. The helpers post JSON to the MediaBrowser API and
 * check the status code, upload files as multipart forms, add media and read back their ids, and
 * switch the user's roles for the length of one call. Restart and Dispose both stop the running
 * factory first; Dispose then deletes the folder.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using QuaraNo.Cms;
using SkiaSharp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuaraNo.Cms.MediaBrowser.Tests;

[CollectionDefinition("Host")]
public class HostCollection : ICollectionFixture<HostFixture>
{
}

/// <summary>The host's own start on a data folder of its own; every test class shares it.</summary>
public sealed class HostFixture : IDisposable
{
    public const string Api = "/api/MediaBrowser/";
    /// <summary>
    /// The folder is created once per fixture, so a Restart keeps the same data; only Dispose
    /// removes it.
    /// </summary>
    public readonly string DataPath = Directory.CreateTempSubdirectory("media-library-tests").FullName;
    private WebApplicationFactory<Program> _factory;

    public HostFixture()
    {
        Start();
    }

    public HttpClient Client { get; private set; }
    public IServiceProvider Services => _factory.Services;
    public string MediaPath => Path.Combine(DataPath, "media");

    /// <summary>Stops the program and starts it again on the same data.</summary>
    public void Restart()
    {
        // Start replaces Client as well, so after a restart callers must read Client again instead
        // of keeping the old instance.
        _factory.Dispose();
        Start();
    }

    private void Start()
    {
        // These two settings override the Cms:DataPath and Cms:MediaPath configuration keys, so
        // the host reads and writes only inside the temporary folder.
        _factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b => b
            .UseSetting("Cms:DataPath", DataPath)
            .UseSetting("Cms:MediaPath", MediaPath));
        Client = _factory.CreateClient();
    }

    /// <summary>Roles of the signed-in user while the action runs.</summary>
    public async Task<T> AsUser<T>(string roles, Func<Task<T>> action)
    {
        var info = Services.GetRequiredService<CmsApplicationInfo>();
        string before = info.UserRoles;
        // The roles are changed on the instance the root provider returns and restored in finally,
        // even when the action throws; this only stays correct because tests never run in
        // parallel.
        info.UserRoles = roles;
        try { return await action(); }
        finally { info.UserRoles = before; }
    }

    public async Task<JObject> Post(string action, object body, System.Net.HttpStatusCode status = System.Net.HttpStatusCode.OK, Action<HttpRequestMessage> request = null)
    {
        var message = new HttpRequestMessage(HttpMethod.Post, Api + action)
        {
            Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json")
        };
        // The optional callback can adjust the message, for example its headers, before it is
        // sent.
        request?.Invoke(message);
        HttpResponseMessage response = await Client.SendAsync(message);
        // The body is parsed as a JSON object whatever the status, so every response checked
        // through Post, errors included, must be a JSON object.
        Assert.Equal(status, response.StatusCode);
        return JObject.Parse(await response.Content.ReadAsStringAsync());
    }

    /// <summary>Uploads the files and adds them to the library; their ids, in order.</summary>
    public async Task<List<uint>> AddMedia(params (string Name, byte[] Content)[] files)
    {
        JObject upload = await Upload(files);
        Assert.True((bool)(await Post("AddFiles", new { Files = upload["Data"] }))["Succes"]);
        var overview = await Post("Overview", new { Page = 1, PageSize = 10000 });
        // Relies on the overview listing items in creation order and on nothing else being added
        // in between: with 5 items already present and 2 files added, it returns the ids of items
        // 6 and 7 in file order.
        return overview["Data"].Select(i => (uint)i["FkMediaLibrary"]).TakeLast(files.Length).ToList();
    }

    public async Task<JObject> Upload(params (string Name, byte[] Content)[] files)
    {
        var form = new MultipartFormDataContent();
        foreach (var (name, content) in files)
            form.Add(new ByteArrayContent(content), "FileUpload", name);
        HttpResponseMessage response = await Client.PostAsync(Api + "UploadTempFile", form);
        // Throws on any status outside 2xx, so a failed upload fails the test here.
        response.EnsureSuccessStatusCode();
        return JObject.Parse(await response.Content.ReadAsStringAsync());
    }

    public static byte[] Png(int width, int height)
    {
        using var bitmap = new SKBitmap(width, height);
        bitmap.Erase(SKColors.CornflowerBlue);
        using SKData data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
        return data.ToArray();
    }

    public void Dispose()
    {
        // The host is stopped first so it lets go of its files before the folder is deleted
        // recursively.
        _factory.Dispose();
        Directory.Delete(DataPath, true);
    }
}
