using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace QuaraNo.Cms.MediaBrowser.Common;

/// <summary>Thumbnail request model</summary>
public class MediaThumbnailModel
{
    /// <summary>The mediaLibrary record ID</summary>
    [JsonProperty(PropertyName = "I")]
    public uint? FkMediaLibrary { get; set; }
    /// <summary>The scaling of the thumbnail</summary>
    /// <seealso cref="Common.Imaging.ThumbnailScaling"/>
    [JsonProperty(PropertyName = "S")]
    public int Scaling { get; set; }
    /// <summary>The gravity of the image on the thumbnail</summary>
    /// <seealso cref="Common.Imaging.ImageGravity"/>
    [JsonProperty(PropertyName = "G")]
    public int Gravity { get; set; }
    /// <summary>The width of the thumbnail</summary>
    [JsonProperty(PropertyName = "W")]
    public uint Width { get; set; }
    /// <summary>The height of the thumbnail</summary>
    [JsonProperty(PropertyName = "H")]
    public uint Height { get; set; }
    /// <summary>The quality of the generated thumbnail</summary>
    /// <seealso cref="Common.Imaging.ImageQuality"/>
    [JsonProperty(PropertyName = "Q")]
    public int Quality { get; set; }
    /// <summary>The mimtype of the thumbnail</summary>
    [JsonProperty(PropertyName = "M")]
    [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Pending>")]
    public string Mimetype { get; set; }
}
