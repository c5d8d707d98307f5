/*
 * Lists, shows, creates, edits and deletes media-library records, and keeps their files on disk
 * under a path derived from the record id. Reads use EntityProjector queries that join the
 * mimetype and tag tables and attach 250 by 250 thumbnail links; a free-text filter first asks the
 * mutation handler's indexer for matching ids. Writes need an EntityHelper transaction, and file
 * copies and deletions are hooked onto the helper's commit events so disk changes follow the
 * database. Each change is recorded through MutationHandler.AddMutation, and the overloads without
 * an EntityHelper create and dispose their own.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft;
using QuaraNo.Cms.Activities;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Common.Attributes;
using QuaraNo.Cms.TrackMutations;
using QuaraNo.Common.IO;
using QuaraNo.Common.Mimetypes;
using QuaraNo.Common.Mimetypes.Tags;
using QuaraNo.Cms.Entities;
using QuaraNo.Cms.Media;
using QuaraNo.Cms.Mvc.ViewFeatures;
using QuaraNo.Common.Lucene;
using QuaraNo.Cms.Download;
using QuaraNo.Cms.Controllers;
using QuaraNo.Common.Imaging;
using QuaraNo.Orm;
using QuaraNo.Orm.Entities;
using Microsoft.Extensions.Logging;
namespace QuaraNo.Cms.MediaBrowser.Common;

/// <summary>Service to implement callbacks need for the media library.</summary>
public class MediaLibraryService : ICmsMediaLibraryService
{
    /// <summary>
    /// Source of MediaPath, the root below which every media file path in this class is built.
    /// </summary>
    public readonly CmsApplicationInfo ApplicationInfo;

    /// <summary>Helper for mimetypes</summary>
    public readonly MimetypeHelper MimetypeHelper;

    /// <summary>Media helper</summary>
    public readonly MediaHelper MediaHelper;

    /// <summary>The logger</summary>
    public readonly ILogger Logger;

    /// <summary>The mediaHandler.</summary>
    public readonly MediaLibraryMutationHandler MutationHandler;

    public MediaLibraryService(CmsApplicationInfo applicationInfo, MimetypeHelper mimetypeHelper, MediaHelper mediaHelper, ILogger<MediaLibraryService> logger, MediaLibraryMutationHandler mediaLibraryMutationHandler)
    {
        ApplicationInfo = applicationInfo;
        MimetypeHelper = mimetypeHelper;
        MediaHelper = mediaHelper;
        Logger = logger;
        MutationHandler = mediaLibraryMutationHandler;
    }

    /// <summary>The relative path of the media upload</summary>
    public const string BasePath = "library";

    /// <summary>Information about this service</summary>
    /// <returns>An object with information about this service</returns>
    public virtual object CmsAbout(IServiceProvider serviceProvider)
    {
        // The reported BasePath is the media root joined with "library", the parent of the
        // per-record directories built by MediaPath.
        return new
        {
            BasePath = PathHelpers.Normalize(ApplicationInfo.MediaPath, MediaLibraryService.BasePath),
        };
    }


    public virtual List<MediaBrowserFileModel> Overview(CmsRequestContext requestContext, MediaLibraryAutoloadModel pager)
    {
        // Lists without the tag joins, so Tags stays unset on the returned models.
        return OverviewDetailed(requestContext, pager, false);
    }

    public virtual List<MediaBrowserFileModel> OverviewDetailed(CmsRequestContext requestContext, MediaLibraryAutoloadModel pager)
    {
        return OverviewDetailed(requestContext, pager, true);
    }

    public virtual List<MediaBrowserFileModel> OverviewDetailed(CmsRequestContext requestContext, MediaLibraryAutoloadModel pager, bool includeTags)
    {
        using EntityHelper entityHelper = EntityHelper.Create();
        IUrlHelper url = requestContext.UrlHelper();

        // Mimetype is mapped explicitly to the column of the joined mimetype table; the other
        // columns come from the model through CreateFromModel.
        EntityProjector<MediaBrowserFileModel> projectorMedia = EntityProjector<MediaBrowserFileModel>.CreateFromModel()
            .Set(m => m.Mimetype, MimetypeFields.Mimetype);

        // Ordering by creation date and paging happen in this inner query over the media table
        // alone, so the pager counts media records; joining it on Id keeps a medium with several
        // tags from taking several places on a page.
        Query pageSortQuery = new Query()
        .SetTable(MediaLibraryFields.Table)
        .AddOrder(MediaLibraryFields.DateCreated)
        .UsePager(pager);

        Query mediaQuery = new Query()
            .SetTable(MediaLibraryFields.Table)
            .AddJoin(pageSortQuery, MediaLibraryFields.Id, MediaLibraryFields.Id)
            .AddJoin(MediaLibraryFields.Relations.Mimetype)
            ;
        // Tags are joined through the relation table only on request, because each tag adds a row
        // that the projector has to fold back into the Tags list.
        if (includeTags)
        {
            projectorMedia.Set(m => m.Tags, TagFields.Tag);
            mediaQuery
                .AddJoin(MediaLibraryFields.Relations.TagRelation)
                .AddJoin(MediaLibraryTagsFields.Relations.Tags)
                .AddField(TagFields.Tag)
                ;
        }

        // The filter applies only when non-empty query text is present; a null pager, a null
        // filter and empty text all list without a condition.
        if (pager?.Filter is
            {
                Query: { } filterQuery 
            } && !string.IsNullOrEmpty(filterQuery))
        {
            // The same text is matched against filename, tags and description in the index, and
            // the matching ids restrict the paged query; when the indexer returns null, no restriction
            // is added.
            List<MediaBrowserFileModel> subQuery = MutationHandler.Indexer.QueryIndex<MediaBrowserFileModel>(new Dictionary<string, object>
                {
                    {nameof(MediaBrowserFileModel.Filename), filterQuery },
                    {nameof(MediaBrowserFileModel.Tags), filterQuery },
                    {nameof(MediaBrowserFileModel.Description), filterQuery },
                });
            if (subQuery != null)
            {
                pageSortQuery.AddCondition(MediaLibraryFields.Id == subQuery.Select(r => r.FkMediaLibrary).ToList());
            }
        }
        mediaQuery.AddGroupingAndFields(projectorMedia);

        // Each merged model gets a thumbnail link of 250 by 250 with the default scaling.
        return projectorMedia
            .Merge(entityHelper, mediaQuery)
            .Select(f => {
                f.Thumbnail = url.Content(f, default(ThumbnailScaling), 250, 250);
                return f; })
            .ToList();
    }

    public virtual MediaBrowserFileModel Details(CmsRequestContext requestContext, uint? fkMediaLibrary)
    {
        using EntityHelper entityHelper = EntityHelper.Create();
        // Uses its own short-lived EntityHelper; callers inside a transaction use the overload
        // below so the read runs in their transaction.
        return Details(entityHelper, requestContext, fkMediaLibrary);
    }

    public virtual MediaBrowserFileModel Details(EntityHelper entityHelper, CmsRequestContext requestContext, uint? fkMediaLibrary)
    {
        IUrlHelper url = requestContext.UrlHelper();
        EntityProjector<MediaBrowserFileModel> projectorMedia = EntityProjector<MediaBrowserFileModel>.CreateFromModel()
            .Set(m => m.Mimetype, MimetypeFields.Mimetype);

        // Ordering by tag text returns the Tags list in alphabetical order, and the condition on
        // Id limits the rows to one medium.
        Query mediaQuery = new Query()
            .SetTable(MediaLibraryFields.Table)
            .AddJoin(MediaLibraryFields.Relations.Mimetype)
            .AddJoin(MediaLibraryFields.Relations.TagRelation)
            .AddJoin(MediaLibraryTagsFields.Relations.Tags)
            .AddCondition(MediaLibraryFields.Id == fkMediaLibrary)
            .AddOrder(TagFields.Tag)
            .AddGroupingAndFields(projectorMedia)
            ;
        MediaBrowserFileModel result = projectorMedia
            .Merge(entityHelper, mediaQuery).FirstOrDefault();
        // When no record has that id the result is null and no thumbnail link is built.
        if (result is not null)
        {
            result.Thumbnail = url.Content(result, default(ThumbnailScaling), 250, 250);
        }
        return result;
    }

    [Obsolete("Use CreateMedia instead", true)]
    public virtual MediaLibraryEntity SaveMedia(CmsRequestContext requestContext, EntityHelper entityHelper, TemporaryFile uploadFile)
    {
        return CreateMedia(requestContext, entityHelper, uploadFile);
    }

    /// <summary>
    /// Adds a mediafile from a temporaryfile to the mediaLibrary
    /// </summary>
    public virtual MediaLibraryEntity CreateMedia(CmsRequestContext requestContext, EntityHelper entityHelper, TemporaryFile uploadFile)
    {
        // The activity supplies the stored temporary file, the original filename and the detected
        // file type.
        TempFileInfoActivity activity = uploadFile.GetActivity(requestContext);
        return CreateMedia(requestContext, entityHelper, activity.TemporaryFile, activity.Filename, activity.FileType);
    }

    /// <summary>
    /// Adds a mediafile from a temporaryfile to the mediaLibrary
    /// </summary>
    public virtual MediaLibraryEntity CreateMedia(CmsRequestContext requestContext, EntityHelper entityHelper, FileInfo temporaryfile, string filename, FileType fileType)
    {
        // Both the record save and the deferred file copy depend on the caller's transaction, so
        // calling without one fails before anything is written.
        if (!entityHelper.InTransaction) { throw new Exception("Transaction required"); }
        // Create db record
        MediaLibraryEntity mediaEntity = new()
        {
            Filename = filename,
            FkMimetype = MimetypeHelper.ValidateMimetypeInDB(entityHelper, fileType)?.Id,
            DateCreated = DateTime.Now,
            DateModified = DateTime.Now
        };
        // Width and height are filled in only for image types that have a tag handler.
        AppendImageProperties(temporaryfile, fileType, mediaEntity);

        // Saved before the path is built because MediaPath derives the directory from the new Id.
        mediaEntity.Save(entityHelper);

        // Prepare destination directory to save the temporaryfile
        string destinationPath = MediaPath(mediaEntity);
        // Create the destination file
        FileInfo destinationFile = PathHelpers.FileInfo(destinationPath, mediaEntity.Filename);
        // Create event to copy temporary file when entityHelper commits database
        entityHelper.OnBeforeCommit += () =>
        {
            // Runs just before the database commit. A new medium's directory is created here,
            // since its Id is new.
            if (!PathHelpers.DirectoryExists(destinationPath))
            {
                Directory.CreateDirectory(destinationPath);
            }
            // Overwrites any file already at the destination; the temporary file is left in place.
            File.Copy(temporaryfile.FullName, destinationFile.FullName, true);
        };
        // Log media creation
        MutationHandler.AddMutation(requestContext, entityHelper, mediaEntity.Id, TypeOfMutation.Create);

        // The returned entity is not yet committed; the caller must still commit the helper for
        // the copy to run.
        return mediaEntity;
    }

    public virtual MediaBrowserFileModel SaveDetails(CmsRequestContext requestContext, MediaBrowserFileModel model)
    {
        using EntityHelper entityHelper = EntityHelper.Create();
        entityHelper.Transaction();
        MediaBrowserFileModel result = SaveDetails(requestContext, entityHelper, model);
        // Commits only when the reloaded details are non-null. Otherwise, or when the inner method
        // throws, the helper is disposed without a commit.
        if (result is not null)
        {
            entityHelper.Commit();
        }
        return result;
    }

    /// <exception cref="Exception" />
    public virtual MediaBrowserFileModel SaveDetails(CmsRequestContext requestContext, EntityHelper entityHelper, MediaBrowserFileModel model)
    {
        int changedCount = 0;
        // The record must exist; an unknown id throws before anything changes.
        MediaLibraryEntity mediaEntity = entityHelper.FetchEntity<MediaLibraryEntity>(MediaLibraryFields.Id == model.FkMediaLibrary)
            ?? throw new Exception("Entity does not exist");

        mediaEntity.SetValue(MediaLibraryFields.Description, model.Description);
        mediaEntity.Gravity = model.Gravity;

        // This first save covers description and gravity when either differs from the stored
        // value.
        if (mediaEntity.IsDirty)
        {
            mediaEntity.DateModified = DateTime.Now;
            mediaEntity.Save(entityHelper);
            changedCount++;
        }

        // A tag change alters no column of this record, so only DateModified is set here and the
        // second save below persists it. Example: if only the tags changed, there is one save and
        // changedCount is 1; if the description and the tags changed, there are two saves and
        // changedCount is 2.
        if (SyncTags(entityHelper, mediaEntity, model))
        {
            mediaEntity.DateModified = DateTime.Now;
        }

        if (mediaEntity.IsDirty)
        {
            mediaEntity.DateModified = DateTime.Now;
            mediaEntity.Save(entityHelper);
            changedCount++;
        }
        // One Modify mutation is logged however many saves happened; nothing is logged when no
        // value and no tag changed.
        if (changedCount > 0)
        {
            MutationHandler.AddMutation(requestContext, entityHelper, mediaEntity.Id, TypeOfMutation.Modify);
        }

        // Reloaded through the same helper, so the result shows the saved values and tags.
        return Details(entityHelper, requestContext, mediaEntity.Id);
    }

    protected virtual bool SyncTags(EntityHelper entityHelper, MediaLibraryEntity mediaEntity, MediaBrowserFileModel model)
    {
        // Every existing relation starts out as unused. Relations matched by a requested tag are
        // collected in usedMediaTags, and the rest are deleted at the end.
        int changedCount = 0;
        // fetch all tag relations of the media from database
        List<MediaLibraryTagsEntity> unusedMediaTags = entityHelper.FetchCollection<MediaLibraryTagsEntity>(
            MediaLibraryTagsFields.FkMediaLibrary == mediaEntity.Id
            );
        List<MediaLibraryTagsEntity> usedMediaTags = new List<MediaLibraryTagsEntity>();
        // A null model or a null Tags list leaves usedMediaTags empty, so every relation of the
        // medium is removed.
        if (model?.Tags is not null)
        {
            // Each tag is passed through Slim and then deduplicated, so repeats in the request
            // produce one relation.
            foreach (string tag in model.Tags.Select(t => t.Slim()).Distinct())
            {
                // Fetch by tag
                TagEntity tagEntity = entityHelper.FetchEntity<TagEntity>(TagFields.Tag == tag)
                    ?? new TagEntity() { Tag = tag, DateCreated = DateTime.Now };
                // A newly created tag is dirty and is saved here, which gives it the Id the
                // relation needs; an existing tag is not saved again.
                if (tagEntity.IsDirty)
                {
                    tagEntity.DateModified = DateTime.Now;
                    tagEntity.Save(entityHelper);
                }

                // An existing relation to the same tag is reused unchanged; only a new relation is
                // saved and counted.
                MediaLibraryTagsEntity mediaTag = unusedMediaTags.FirstOrDefault(e => e.FkTag == tagEntity.Id)
                    ?? new MediaLibraryTagsEntity
                    {
                        FkMediaLibrary = mediaEntity.Id,
                        FkTag = tagEntity.Id
                    };
                if (mediaTag.IsDirty)
                {
                    entityHelper.Save(mediaTag);
                    changedCount++;
                }
                usedMediaTags.Add(mediaTag);
            }
        }
        // Remove unused tag relations
        foreach (MediaLibraryTagsEntity entity in unusedMediaTags.Except(usedMediaTags))
        {
            // Only relation rows are deleted; tag rows stay even when no medium uses them anymore.
            entityHelper.Delete(entity);
            changedCount++;
        }

        // True when any relation was added or removed; new tag rows alone do not count.
        return changedCount > 0;
    }

    /// <summary>
    /// A medium's directory is the media root, "library", the id modulo 256 in hexadecimal, and the
    /// id. Example: Id 1000 gives 1000 % 256 = 232, so the path ends in library/E8/1000; the modulo
    /// spreads media over at most 256 subdirectories.
    /// </summary>
    public virtual string MediaPath(MediaLibraryEntity entity)
    {
        return PathHelpers.Normalize(
            ApplicationInfo.MediaPath,
            BasePath,
            (entity.Id % 256).ToString("X"),
            entity.Id.ToString());
    }
    /// <summary>
    /// Same path as MediaPath with the stored filename appended.
    /// </summary>
    public virtual string MediaPathFilename(MediaLibraryEntity entity)
    {
        return PathHelpers.Normalize(
            ApplicationInfo.MediaPath,
            BasePath,
            (entity.Id % 256).ToString("X"),
            entity.Id.ToString(),
            entity.Filename);
    }
    public virtual FileInfo MediaFileInfo(MediaLibraryEntity entity)
    {
        return PathHelpers.FileInfo(
            ApplicationInfo.MediaPath,
            BasePath,
            (entity.Id % 256).ToString("X"),
            entity.Id.ToString(),
            entity.Filename);
    }
    /// <summary>
    /// Creates its own helper and throws FileNotFoundException in the same cases as the overload
    /// below.
    /// </summary>
    public virtual FileInfo MediaFileInfo(MediaBrowserFileModel model)
    {
        using EntityHelper entityHelper = EntityHelper.Create();
        return MediaFileInfo(entityHelper, model);
    }
    /// <returns>Returns the existing media file matching the model</returns>
    public virtual FileInfo MediaFileInfo(EntityHelper entityHelper, MediaBrowserFileModel model)
    {
        EntityProjector<MediaBrowserFileModel> projectorMedia = EntityProjector<MediaBrowserFileModel>.CreateFromModel();
        // Only the id is taken from the model; the filename comes from the stored record, and a
        // missing record throws FileNotFoundException.
        MediaBrowserFileModel media = projectorMedia
                .Merge(entityHelper, new Query().SetTable(MediaLibraryFields.Table).AddCondition(MediaLibraryFields.Id == model.FkMediaLibrary).AddGroupingAndFields(projectorMedia))
                .FirstOrDefault()
            ?? throw new FileNotFoundException();
        FileInfo fileInfo = MediaFileInfo(media.FkMediaLibrary, media.Filename);
        // Covers both a null result, which the id overload returns for a null id, and a file that
        // is not on disk.
        if (fileInfo is not { Exists: true })
        {
            throw new FileNotFoundException();
        }
        return fileInfo;
    }
    public virtual FileInfo MediaFileInfo(uint? fkEntity, string filename)
    {
        // Returns null when there is no id; otherwise the path matches MediaFileInfo for an
        // entity.
        if (fkEntity is null) { return null; }
        return PathHelpers.FileInfo(
            ApplicationInfo.MediaPath,
            BasePath,
            (fkEntity.Value % 256).ToString("X"),
            fkEntity.ToString(),
            filename);
    }

    /// <summary>
    /// Appends the Image properties to the mediaLibrary Enitity
    /// </summary>
    /// <param name="activity">Activity from the temporary file</param>
    /// <param name="entity">The entity to append the properties to</param>
    public virtual void AppendImageProperties(TempFileInfoActivity activity, MediaLibraryEntity entity)
    {
        // Same rule as the FileInfo overload below, with the file and type read from the activity;
        // the dimensions stay unset for other types or when no properties are returned.
        if (activity.FileType is not null &&
            Image.List.Contains(activity.FileType) &&
            activity.FileType.HasTagHandler)
        {
            ImageTags imageProperties = activity.FileType.GetImageProperties(activity.TemporaryFile);
            if (imageProperties is not null)
            {
                entity.ImageWidth = imageProperties.Width;
                entity.ImageHeight = imageProperties.Height;
            }
        }
    }
    /// <summary>
    /// Appends the Image properties to the mediaLibrary Enitity
    /// </summary>
    /// <param name="temporaryFile">Temporary file</param>
    /// <param name="fileType">Filetype of the temporary file</param>
    /// <param name="entity">The entity to append the properties to</param>
    public virtual void AppendImageProperties(FileInfo temporaryFile, FileType fileType, MediaLibraryEntity entity)
    {
        // The checks run in this order so that GetImageProperties is called only for image types
        // with a tag handler.
        if (fileType is not null &&
            Image.List.Contains(fileType) &&
            fileType.HasTagHandler)
        {
            ImageTags imageProperties = fileType.GetImageProperties(temporaryFile);
            if (imageProperties is not null)
            {
                entity.ImageWidth = imageProperties.Width;
                entity.ImageHeight = imageProperties.Height;
            }
        }
    }

    public virtual bool Delete(CmsRequestContext requestContext, MediaBrowserFileModel model)
    {
        FileInfo mediaFile;
        using (EntityHelper entityHelper = EntityHelper.Create())
        {
            entityHelper.Transaction();
            // Throws inside the transaction when the record does not exist, so nothing is deleted.
            MediaLibraryEntity entity = entityHelper.FetchEntity<MediaLibraryEntity>(MediaLibraryFields.Id == model.FkMediaLibrary) ?? throw new Exception("Media entity does not exist");
            // The path is resolved before the entity is deleted, while its id and filename are
            // still at hand.
            mediaFile = MediaFileInfo(entity);
            if (mediaFile.Exists)
            {
                // The file is removed only after the database commit succeeds, so a failed commit
                // leaves the file in place. A failure to delete the file or drop it from the file
                // cache is logged as a warning and not raised.
                entityHelper.OnCommitSuccesfull += () =>
                {
                    try
                    {
                        mediaFile.Delete();
                        MediaHelper.FileCache.DeleteFromCache(mediaFile);
                    }
                    catch (Exception e)
                    {
                        Logger?.LogWarning($"Couldn't delete file {mediaFile.FullName}: {e.Message}");
                    }
                };
            }
            // In the same transaction, the node attachments that refer to this medium are deleted
            // and the Delete mutation is recorded.
            entityHelper.Delete(entity);

            // Delete attachments
            entityHelper.DeleteEntities<NodeMediaEntity>(NodeMediaFields.FkCmsMediaLibrary == entity.Id);

            // Log modification
            MutationHandler.AddMutation(requestContext, entityHelper, entity.Id, TypeOfMutation.Delete);

            entityHelper.Commit();
        }
        // Always true; every failure above surfaces as an exception instead.
        return true;
    }
}
