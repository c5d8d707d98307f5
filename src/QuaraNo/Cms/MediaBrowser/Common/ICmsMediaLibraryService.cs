/*
 * Declares the contract for a CMS media library service: paged listing in plain and detailed form,
 * single-item details, creating library entries from temporary upload files, saving edited
 * details, mapping entries to paths and FileInfo objects, and deletion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Entities;
using QuaraNo.Common.Mimetypes;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.MediaBrowser.Common;

public interface ICmsMediaLibraryService : ICmsService, ICmsServiceAbout
{
    List<MediaBrowserFileModel> Overview (CmsRequestContext requestContext, MediaLibraryAutoloadModel pager);
    List<MediaBrowserFileModel> OverviewDetailed (CmsRequestContext requestContext, MediaLibraryAutoloadModel pager);
    MediaBrowserFileModel Details (CmsRequestContext requestContext, uint? fkMediaLibrary);
    MediaBrowserFileModel Details (EntityHelper entityHelper, CmsRequestContext requestContext, uint? fkMediaLibrary);

    /// <summary>
    /// Marked obsolete with error set to true, so any call to SaveMedia fails to compile and
    /// callers must use CreateMedia.
    /// </summary>
    [Obsolete("Use CreateMedia instead", true)]
    MediaLibraryEntity SaveMedia(CmsRequestContext requestContext, EntityHelper entityHelper, TemporaryFile uploadFile);
    MediaLibraryEntity CreateMedia(CmsRequestContext requestContext, EntityHelper entityHelper, TemporaryFile uploadFile);
    /// <summary>
    /// Overload taking a temporary file with an explicit filename and FileType instead of a
    /// TemporaryFile.
    /// </summary>
    MediaLibraryEntity CreateMedia(CmsRequestContext requestContext, EntityHelper entityHelper, FileInfo temporaryfile, string filename, FileType fileType);
    MediaBrowserFileModel SaveDetails (CmsRequestContext requestContext, MediaBrowserFileModel model);
    MediaBrowserFileModel SaveDetails (CmsRequestContext requestContext, EntityHelper entityHelper, MediaBrowserFileModel model);

    string MediaPath (MediaLibraryEntity entity);
    string MediaPathFilename (MediaLibraryEntity entity);
    FileInfo MediaFileInfo (MediaLibraryEntity entity);
    FileInfo MediaFileInfo (MediaBrowserFileModel model);
    /// <summary>
    /// Resolves a file from a nullable library key and filename alone, without an entity or model.
    /// </summary>
    FileInfo MediaFileInfo (uint? fkEntity, string filename);
    bool Delete(CmsRequestContext requestContext, MediaBrowserFileModel model);
}
