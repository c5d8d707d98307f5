/*
 * Stand-in of the CMS host: loads the media library module with the host's settings, services,
 * static files and database, and does nothing more.
 */
using Microsoft.AspNetCore.DataProtection;
using Microsoft.Extensions.FileProviders;
using Newtonsoft.Json.Serialization;
using QuaraNo.Cms;
using QuaraNo.Cms.Controllers;
using QuaraNo.Cms.Download;
using QuaraNo.Cms.Lucene;
using QuaraNo.Cms.Media;
using QuaraNo.Cms.MediaBrowser.Common;
using QuaraNo.Cms.TrackMutations;
using QuaraNo.Common.IO;
using QuaraNo.Orm.Entities;

var builder = WebApplication.CreateBuilder(args);

var applicationInfo = builder.Configuration.GetSection("Cms").Get<CmsApplicationInfo>();
applicationInfo.DataPath = PathHelpers.Normalize(builder.Environment.ContentRootPath, applicationInfo.DataPath);
applicationInfo.MediaPath = PathHelpers.Normalize(builder.Environment.ContentRootPath, applicationInfo.MediaPath);
Directory.CreateDirectory(applicationInfo.DataPath);
Directory.CreateDirectory(applicationInfo.MediaPath);

// The database, created from the module's and the host's schema on first start.
EntityHelper.ConnectionString = $"Data Source={Path.Combine(applicationInfo.DataPath, "cms.db")};Foreign Keys=True";
using (EntityHelper entityHelper = EntityHelper.Create())
{
    foreach (string schema in new[] { "Schema/MediaLibrary.sql", "Host.sql" })
        entityHelper.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, schema)));
}
MediaHelper.FileCache.Folder = Path.Combine(applicationInfo.MediaPath, "cache");

builder.Services.AddSingleton(applicationInfo);
builder.Services.AddSingleton(new MediaSettingsHelper { CacheTimeoutStaticFiles = builder.Configuration.GetValue<int?>("Cms:CacheTimeoutStaticFiles") });
builder.Services.AddDataProtection().PersistKeysToFileSystem(new DirectoryInfo(Path.Combine(applicationInfo.DataPath, "keys")));
builder.Services.AddHttpContextAccessor();
builder.Services.AddScoped<CmsRequestContext>();
builder.Services.AddSingleton<MimetypeHelper>();
builder.Services.AddSingleton<MediaHelper>();
builder.Services.AddSingleton<TemporaryFileStorage>();
builder.Services.AddSingleton<DownloadRequestHelper>();
builder.Services.AddSingleton<IDownloadRequestHelper>(s => s.GetRequiredService<DownloadRequestHelper>());
builder.Services.AddSingleton<LuceneHelper>();
builder.Services.AddSingleton<MutationLoggerHelper>();
builder.Services.AddSingleton<MediaLibraryMutationHandler>();
builder.Services.AddSingleton<IMutationHandler>(s => s.GetRequiredService<MediaLibraryMutationHandler>());
builder.Services.AddSingleton<ICmsMediaLibraryService, MediaLibraryService>();
builder.Services.AddSingleton<ICmsServiceAbout>(s => s.GetRequiredService<ICmsMediaLibraryService>());
builder.Services.AddControllersWithViews(options => options.Filters.Add<CmsExceptionFilter>())
    .AddNewtonsoftJson(options => options.SerializerSettings.ContractResolver = new DefaultContractResolver())
    .AddApplicationPart(typeof(MediaLibraryService).Assembly);

var app = builder.Build();

app.UseStaticFiles();
foreach (var (url, folder) in new[] { ("/lib/jquery", "node_modules/jquery/dist"), ("/lib/clipboard", "node_modules/clipboard/dist") })
    app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.Combine(builder.Environment.ContentRootPath, folder)), RequestPath = url });
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(applicationInfo.MediaPath),
    RequestPath = applicationInfo.MediaUrl
});
app.MapControllerRoute("default", "{controller}/{action=Index}/{id?}");
// What each of the host's services reports about itself.
app.MapGet("/cms/about", (IServiceProvider services) => services.GetServices<ICmsServiceAbout>().ToDictionary(s => s.GetType().Name, s => s.CmsAbout(services)));

// The handlers rebuild what they keep from the data.
app.Services.GetRequiredService<MutationLoggerHelper>().RecreateAll();

app.Run();

public partial class Program
{
}
