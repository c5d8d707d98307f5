/*
 * Paging request for the library overview, adding a free-text Query filter.
 */
namespace QuaraNo.Cms.MediaBrowser.Common
{
    public class MediaLibraryAutoloadModel : AutoloadModel<MediaLibraryAutoloadModel.MediaLibraryFilter>
    {
        public class MediaLibraryFilter
        {
            public string Query { get; set; }
        }
    }
}
