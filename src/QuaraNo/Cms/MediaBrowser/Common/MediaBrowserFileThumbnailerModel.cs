/*
 * Turns a thumbnail request into a media-browser file model. The constructors copy the numeric
 * codes of a MediaThumbnailModel into typed, nullable properties, and an optional filename
 * completes the model.
 */
using System.ComponentModel.DataAnnotations;
using QuaraNo.Common.Imaging;

namespace QuaraNo.Cms.MediaBrowser.Common;

public class MediaBrowserFileThumbnailerModel : MediaBrowserFileModel
{
    public MediaBrowserFileThumbnailerModel()
    {

    }

    public MediaBrowserFileThumbnailerModel(MediaThumbnailModel model)
    {
        FkMediaLibrary = model.FkMediaLibrary;
        // Plain casts map each integer to the enum member with that numeric value; the source
        // fields are not nullable, so these properties are never null after this constructor, even
        // for 0.
        Scaling = (ThumbnailScaling?)model.Scaling;
        Gravity = (ImageGravity?)model.Gravity;
        Quality = (ImageQuality?)model.Quality;
        Width = model.Width;
        Height = model.Height;
        Mimetype = model.Mimetype;
    }


    public MediaBrowserFileThumbnailerModel(MediaThumbnailModel model, string filename) : this(model)
    {
        Filename = filename;
    }

    public ThumbnailScaling? Scaling { get; set; }
    public uint? Width { get; set; }
    public uint? Height { get; set; }
    [Range(0, 100)]
    public ImageQuality? Quality { get; set; }
}
