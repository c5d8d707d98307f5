/*
 * Describes one media-library record as the browser sees it. The attributes tie each property to a
 * column of the media or tag table. FkMediaLibrary, Filename, Description and Tags are marked for
 * the Lucene index, and OverviewDetailed searches the index by filename, tags and description to
 * filter the listing.
 */
using QuaraNo.Cms.Entities;
using QuaraNo.Common.Imaging;
using QuaraNo.Common.Lucene;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.MediaBrowser.Common;

public class MediaBrowserFileModel : TemporaryUploadedFileModel
{
    [LuceneIndex(UniqueInResult = true)]
    [EntityProjector(true)]
    [MediaLibraryField(MediaLibraryFieldIndex.Id)]
    public uint? FkMediaLibrary { get; set; }

    [LuceneIndex]
    [MediaLibraryField(MediaLibraryFieldIndex.Filename)]
    public override string Filename { get; set; }

    [MediaLibraryField(MediaLibraryFieldIndex.FkMimetype)]
    public virtual uint? FkMimetype { get; set; }

    [MediaLibraryField(MediaLibraryFieldIndex.Gravity)]
    public virtual ImageGravity? Gravity { get; set; }

    [MediaLibraryField(MediaLibraryFieldIndex.ImageWidth)]
    public virtual uint? ImageWidth { get; set; }

    [MediaLibraryField(MediaLibraryFieldIndex.ImageHeight)]
    public virtual uint? ImageHeight { get; set; }

    [LuceneIndex]
    [MediaLibraryField(MediaLibraryFieldIndex.Description)]
    public virtual string Description { get; set; }

    [LuceneIndex]
    [TagField(TagFieldIndex.Tag)]
    public List<string> Tags { get; set; }
}
