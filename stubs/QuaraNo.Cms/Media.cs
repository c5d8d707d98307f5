/*
 * Stand-in of the CMS's file, file-type and image helpers. Images are read, scaled and encoded by
 * SkiaSharp; mimetypes come from ASP.NET Core's extension table.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using QuaraNo.Cms;
using QuaraNo.Cms.Activities;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Entities;
using QuaraNo.Cms.Media;
using QuaraNo.Common.IO;
using QuaraNo.Common.Mimetypes;
using QuaraNo.Common.Mimetypes.Tags;
using QuaraNo.Orm.Entities;
using SkiaSharp;

namespace QuaraNo.Common.IO
{
    public static class PathHelpers
    {
        public static string Normalize(params string[] parts) => Path.GetFullPath(Path.Combine(parts));

        /// <summary>The file at the joined path.</summary>
        public static FileInfo FileInfo(params string[] parts) => new(Normalize(parts));

        public static bool DirectoryExists(string path) => Directory.Exists(path);
    }
}

namespace QuaraNo.Common.Mimetypes.Tags
{
    public class ImageTags
    {
        public uint Width { get; set; }
        public uint Height { get; set; }
    }
}

namespace QuaraNo.Common.Mimetypes
{
    public record FileType(string Mimetype, string Extension)
    {
        private static readonly FileExtensionContentTypeProvider Mimetypes = new();

        /// <summary>True for the image types whose size can be read.</summary>
        public bool HasTagHandler => Image.List.Contains(this);

        public ImageTags GetImageProperties(FileInfo file)
        {
            using SKCodec codec = SKCodec.Create(file.FullName);
            return codec == null ? null : new ImageTags { Width = (uint)codec.Info.Width, Height = (uint)codec.Info.Height };
        }

        /// <summary>The type of a file name, by its extension.</summary>
        public static FileType FromFilename(string filename)
        {
            string extension = Path.GetExtension(filename ?? "").ToLowerInvariant();
            if (!Mimetypes.TryGetContentType("x" + extension, out string mimetype))
                mimetype = "application/octet-stream";
            return Image.List.FirstOrDefault(i => i.Mimetype == mimetype) ?? new FileType(mimetype, extension);
        }
    }

    public static class Image
    {
        public static readonly FileType Jpg = new("image/jpeg", ".jpg");
        public static readonly FileType Png = new("image/png", ".png");
        public static readonly FileType Gif = new("image/gif", ".gif");
        public static readonly FileType Webp = new("image/webp", ".webp");
        public static readonly FileType Bmp = new("image/bmp", ".bmp");
        public static readonly List<FileType> List = new() { Jpg, Png, Gif, Webp, Bmp };
    }

    public static class MimetypeExtensions
    {
        public static FileType MimeType(this FileInfo file) => file == null ? null : FileType.FromFilename(file.Name);
    }
}

namespace QuaraNo.Common.Imaging
{
    public enum ThumbnailScaling
    {
        /// <summary>Fills the size, cutting off what lies outside it, around the gravity.</summary>
        Crop,
        /// <summary>Fits inside the size, keeping the aspect ratio.</summary>
        Resize,
        /// <summary>Takes exactly the size, ignoring the aspect ratio.</summary>
        Stretch
    }

    /// <summary>The focus point of an image, on a 3 by 3 grid.</summary>
    public enum ImageGravity
    {
        NorthWest,
        North,
        NorthEast,
        West,
        Center,
        East,
        SouthWest,
        South,
        SouthEast
    }

    /// <summary>Encoder quality in percent; Default leaves it to the host.</summary>
    public enum ImageQuality
    {
        Default = 0,
        Low = 30,
        Medium = 60,
        High = 80,
        Maximum = 100
    }

    public static class ThumbnailExtensions
    {
        public static FileInfo Thumbnail(this FileInfo file, ThumbnailScaling scaling, ImageGravity? gravity, int width, int height)
        {
            return file.Thumbnail(Image.Jpg, scaling, gravity, width, height);
        }

        /// <summary>
        /// The cached thumbnail of an image in the given type, made when missing or older than the
        /// image; null where the file can't be thumbnailed.
        /// </summary>
        public static FileInfo Thumbnail(this FileInfo file, FileType type, ThumbnailScaling scaling, ImageGravity? gravity, int width, int height, ImageQuality quality = ImageQuality.Default)
        {
            if (file is not { Exists: true } || width <= 0 || height <= 0 || !Image.List.Contains(file.MimeType()))
                return null;
            FileInfo thumbnail = MediaHelper.FileCache.CacheFile(file, $"{scaling}-{gravity}-{width}x{height}-{(int)quality}{type.Extension}");
            if (thumbnail.Exists && thumbnail.LastWriteTimeUtc >= file.LastWriteTimeUtc)
                return thumbnail;

            using SKBitmap source = SKBitmap.Decode(file.FullName);
            if (source == null)
                return null;
            int g = (int)(gravity ?? ImageGravity.Center);
            SKRect from = new(0, 0, source.Width, source.Height);
            float scale = Math.Min((float)width / source.Width, (float)height / source.Height);
            if (scaling == ThumbnailScaling.Crop)
            {
                scale = Math.Max((float)width / source.Width, (float)height / source.Height);
                float cropWidth = width / scale, cropHeight = height / scale;
                float left = (source.Width - cropWidth) * (g % 3) / 2, top = (source.Height - cropHeight) * (g / 3) / 2;
                from = new SKRect(left, top, left + cropWidth, top + cropHeight);
            }
            else if (scaling == ThumbnailScaling.Resize)
            {
                width = Math.Max(1, (int)Math.Round(source.Width * scale));
                height = Math.Max(1, (int)Math.Round(source.Height * scale));
            }

            using var surface = SKSurface.Create(new SKImageInfo(width, height));
            surface.Canvas.Clear(type == Image.Jpg ? SKColors.White : SKColors.Transparent);
            using (SKImage image = SKImage.FromBitmap(source))
                surface.Canvas.DrawImage(image, from, new SKRect(0, 0, width, height), new SKSamplingOptions(SKCubicResampler.Mitchell));
            using SKImage result = surface.Snapshot();
            SKEncodedImageFormat format = type == Image.Webp ? SKEncodedImageFormat.Webp : type == Image.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg;
            using SKData data = result.Encode(format, quality == ImageQuality.Default ? 85 : (int)quality);
            if (data == null)
                return null;
            thumbnail.Directory.Create();
            using (FileStream stream = File.Create(thumbnail.FullName))
                data.SaveTo(stream);
            thumbnail.Refresh();
            return thumbnail;
        }
    }
}

namespace QuaraNo.Cms.Media
{
    /// <summary>The thumbnails made of each file, below one folder of the media path.</summary>
    public class FileCache
    {
        /// <summary>Set by the host at its start.</summary>
        public string Folder { get; set; }

        public FileInfo CacheFile(FileInfo file, string name) => PathHelpers.FileInfo(FolderOf(file), name);

        public void DeleteFromCache(FileInfo file)
        {
            string folder = FolderOf(file);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        private string FolderOf(FileInfo file)
        {
            string hash = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(file.FullName)));
            return Path.Combine(Folder, hash[..2], hash);
        }
    }

    public class MediaHelper
    {
        public static FileCache FileCache { get; } = new();

        private readonly CmsApplicationInfo _applicationInfo;

        public MediaHelper(CmsApplicationInfo applicationInfo)
        {
            _applicationInfo = applicationInfo;
        }

        public FileInfo FileInfo(MediaEntity media) => PathHelpers.FileInfo(_applicationInfo.MediaPath, media.Path);
    }

    public class MediaSettingsHelper
    {
        /// <summary>Seconds that browsers and proxies may keep static files (Cms:CacheTimeoutStaticFiles).</summary>
        public int? CacheTimeoutStaticFiles { get; set; }
    }

    public class MimetypeHelper
    {
        /// <summary>The stored row of the type, inserted when missing.</summary>
        public MimetypeEntity ValidateMimetypeInDB(EntityHelper entityHelper, FileType fileType)
        {
            if (fileType == null)
                return null;
            MimetypeEntity entity = entityHelper.FetchEntity<MimetypeEntity>(MimetypeFields.Mimetype == fileType.Mimetype)
                ?? new MimetypeEntity { Mimetype = fileType.Mimetype };
            entity.Save(entityHelper);
            return entity;
        }
    }
}

namespace QuaraNo.Cms.Activities
{
    public class TempFileInfoActivity
    {
        public TempFileInfoActivity(FileInfo temporaryFile, string filename, FileType fileType)
        {
            TemporaryFile = temporaryFile;
            Filename = filename;
            FileType = fileType;
        }

        public FileInfo TemporaryFile { get; }
        public string Filename { get; }
        public FileType FileType { get; }
    }
}

namespace QuaraNo.Cms
{
    /// <summary>An uploaded file kept in the host's temporary folder until it is used.</summary>
    public class TemporaryFile
    {
        public virtual string Filename { get; set; }
        /// <summary>Name of the stored file in the temporary folder.</summary>
        public string TemporaryFilename { get; set; }

        public TempFileInfoActivity GetActivity(CmsRequestContext requestContext)
        {
            FileInfo file = requestContext.GetService<TemporaryFileStorage>().Find(TemporaryFilename)
                ?? throw new InvalidRequestException("Temporary file not found");
            string filename = Path.GetFileName(Filename);
            return new TempFileInfoActivity(file, filename, FileType.FromFilename(filename));
        }
    }

    public class TemporaryUploadedFileModel : TemporaryFile
    {
        public virtual string Mimetype { get; set; }
        /// <summary>URL of a preview thumbnail.</summary>
        public virtual string Thumbnail { get; set; }
    }

    public class TemporaryFileStorage
    {
        private readonly string _folder;

        public TemporaryFileStorage(CmsApplicationInfo applicationInfo)
        {
            _folder = PathHelpers.Normalize(applicationInfo.DataPath, "temp");
        }

        public FileInfo Store(IFormFile upload)
        {
            FileInfo file = PathHelpers.FileInfo(Directory.CreateDirectory(_folder).FullName, Guid.NewGuid().ToString("N") + Path.GetExtension(upload.FileName).ToLowerInvariant());
            using (FileStream stream = file.Create())
                upload.CopyTo(stream);
            file.Refresh();
            return file;
        }

        /// <summary>The stored file of that name; null for any other.</summary>
        public FileInfo Find(string name)
        {
            if (string.IsNullOrEmpty(name) || name != Path.GetFileName(name))
                return null;
            var file = new FileInfo(Path.Combine(_folder, name));
            return file.Exists ? file : null;
        }
    }
}
