/*
 * Stand-in of the CMS's generated entities and field descriptors for the tables that the media
 * library reads and writes. The schema ships with the module (src/Schema).
 */
using QuaraNo.Common.Imaging;
using QuaraNo.Orm;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.Entities
{
    public static class MediaLibraryFields
    {
        public static readonly EntityTable Table = new("media_library");
        public static readonly EntityField Id = Table.Field<uint?>("id");
        public static readonly EntityField Filename = Table.Field<string>("filename");
        public static readonly EntityField FkMimetype = Table.Field<uint?>("fk_mimetype");
        public static readonly EntityField Description = Table.Field<string>("description");
        public static readonly EntityField Gravity = Table.Field<ImageGravity?>("gravity");
        public static readonly EntityField ImageWidth = Table.Field<uint?>("image_width");
        public static readonly EntityField ImageHeight = Table.Field<uint?>("image_height");
        public static readonly EntityField DateCreated = Table.Field<DateTime?>("date_created");
        public static readonly EntityField DateModified = Table.Field<DateTime?>("date_modified");

        public static class Relations
        {
            public static readonly EntityRelation Mimetype = new(FkMimetype, MimetypeFields.Id);
            public static readonly EntityRelation TagRelation = new(Id, MediaLibraryTagsFields.FkMediaLibrary);
        }
    }

    public static class MimetypeFields
    {
        public static readonly EntityTable Table = new("mimetype");
        public static readonly EntityField Id = Table.Field<uint?>("id");
        public static readonly EntityField Mimetype = Table.Field<string>("mimetype");
    }

    public static class TagFields
    {
        public static readonly EntityTable Table = new("tag");
        public static readonly EntityField Id = Table.Field<uint?>("id");
        public static readonly EntityField Tag = Table.Field<string>("tag");
        public static readonly EntityField DateCreated = Table.Field<DateTime?>("date_created");
        public static readonly EntityField DateModified = Table.Field<DateTime?>("date_modified");
    }

    public static class MediaLibraryTagsFields
    {
        public static readonly EntityTable Table = new("media_library_tags");
        public static readonly EntityField Id = Table.Field<uint?>("id");
        public static readonly EntityField FkMediaLibrary = Table.Field<uint?>("fk_media_library");
        public static readonly EntityField FkTag = Table.Field<uint?>("fk_tag");

        public static class Relations
        {
            public static readonly EntityRelation Tags = new(FkTag, TagFields.Id);
        }
    }

    public static class NodeMediaFields
    {
        public static readonly EntityTable Table = new("node_media");
        public static readonly EntityField Id = Table.Field<uint?>("id");
        public static readonly EntityField FkNode = Table.Field<uint?>("fk_node");
        public static readonly EntityField FkCmsMediaLibrary = Table.Field<uint?>("fk_cms_media_library");
    }

    public class MediaLibraryEntity : EntityBase
    {
        public MediaLibraryEntity() : base(MediaLibraryFields.Table) { }

        public string Filename { get => Get<string>(MediaLibraryFields.Filename); set => SetValue(MediaLibraryFields.Filename, value); }
        public uint? FkMimetype { get => Get<uint?>(MediaLibraryFields.FkMimetype); set => SetValue(MediaLibraryFields.FkMimetype, value); }
        public string Description { get => Get<string>(MediaLibraryFields.Description); set => SetValue(MediaLibraryFields.Description, value); }
        public ImageGravity? Gravity { get => Get<ImageGravity?>(MediaLibraryFields.Gravity); set => SetValue(MediaLibraryFields.Gravity, value); }
        public uint? ImageWidth { get => Get<uint?>(MediaLibraryFields.ImageWidth); set => SetValue(MediaLibraryFields.ImageWidth, value); }
        public uint? ImageHeight { get => Get<uint?>(MediaLibraryFields.ImageHeight); set => SetValue(MediaLibraryFields.ImageHeight, value); }
        public DateTime? DateCreated { get => Get<DateTime?>(MediaLibraryFields.DateCreated); set => SetValue(MediaLibraryFields.DateCreated, value); }
        public DateTime? DateModified { get => Get<DateTime?>(MediaLibraryFields.DateModified); set => SetValue(MediaLibraryFields.DateModified, value); }
    }

    public class MimetypeEntity : EntityBase
    {
        public MimetypeEntity() : base(MimetypeFields.Table) { }

        public string Mimetype { get => Get<string>(MimetypeFields.Mimetype); set => SetValue(MimetypeFields.Mimetype, value); }
    }

    public class TagEntity : EntityBase
    {
        public TagEntity() : base(TagFields.Table) { }

        public string Tag { get => Get<string>(TagFields.Tag); set => SetValue(TagFields.Tag, value); }
        public DateTime? DateCreated { get => Get<DateTime?>(TagFields.DateCreated); set => SetValue(TagFields.DateCreated, value); }
        public DateTime? DateModified { get => Get<DateTime?>(TagFields.DateModified); set => SetValue(TagFields.DateModified, value); }
    }

    public class MediaLibraryTagsEntity : EntityBase
    {
        public MediaLibraryTagsEntity() : base(MediaLibraryTagsFields.Table) { }

        public uint? FkMediaLibrary { get => Get<uint?>(MediaLibraryTagsFields.FkMediaLibrary); set => SetValue(MediaLibraryTagsFields.FkMediaLibrary, value); }
        public uint? FkTag { get => Get<uint?>(MediaLibraryTagsFields.FkTag); set => SetValue(MediaLibraryTagsFields.FkTag, value); }
    }

    /// <summary>Attachment of a medium to a CMS node.</summary>
    public class NodeMediaEntity : EntityBase
    {
        public NodeMediaEntity() : base(NodeMediaFields.Table) { }

        public uint? FkNode { get => Get<uint?>(NodeMediaFields.FkNode); set => SetValue(NodeMediaFields.FkNode, value); }
        public uint? FkCmsMediaLibrary { get => Get<uint?>(NodeMediaFields.FkCmsMediaLibrary); set => SetValue(NodeMediaFields.FkCmsMediaLibrary, value); }
    }

    /// <summary>A file of the CMS's other media table, kept below the media folder under its path.</summary>
    public class MediaEntity
    {
        public string Path { get; set; }
    }

    public enum MediaLibraryFieldIndex
    {
        Id,
        Filename,
        FkMimetype,
        Description,
        Gravity,
        ImageWidth,
        ImageHeight,
        DateCreated,
        DateModified
    }

    public enum TagFieldIndex
    {
        Id,
        Tag
    }

    public class MediaLibraryFieldAttribute : EntityFieldAttribute
    {
        public MediaLibraryFieldAttribute(MediaLibraryFieldIndex index)
        {
            Field = MediaLibraryFields.Table.Fields[(int)index];
        }

        public override EntityField Field { get; }
    }

    public class TagFieldAttribute : EntityFieldAttribute
    {
        public TagFieldAttribute(TagFieldIndex index)
        {
            Field = TagFields.Table.Fields[(int)index];
        }

        public override EntityField Field { get; }
    }
}
