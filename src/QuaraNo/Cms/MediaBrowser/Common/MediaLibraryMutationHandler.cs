/*
 * Keeps the Lucene index of media items in line with tracked database changes. Each mutation for
 * this entity type is resolved by reloading the item through the media service. A record that can
 * still be found is indexed, and one that cannot is removed by id. RecreateFull rebuilds the whole
 * index by paging through the service 100 items at a time.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using QuaraNo.Cms.Entities;
using QuaraNo.Cms.Lucene;
using QuaraNo.Cms.TrackMutations;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.MediaBrowser.Common
{
    public class MediaLibraryMutationHandler : DefaultMutationHandler<MediaLibraryEntity>
    {
        public readonly LuceneModelIndexer<MediaBrowserFileModel> Indexer;

        /// <summary>
        /// Filled lazily from the first request context that needs it and reused for every later
        /// mutation.
        /// </summary>
        private ICmsMediaLibraryService _cmsMediaLibraryService = null;

        public MediaLibraryMutationHandler(MutationLoggerHelper loggerHelper, IServiceScopeFactory serviceScopeFactory, LuceneHelper lucene) : base(loggerHelper, serviceScopeFactory)
        {
            this.Indexer = lucene.Get<MediaBrowserFileModel>();
        }

        public override bool HandleMutation(CmsRequestContext requestContext, TrackMutationModel mutation)
        {
            // Mutations from another source or without a record id are declined with false so
            // other handlers can take them.
            if (mutation == null || mutation.FkSource != FkSource || mutation.FkMutation == null)
                return false;

            using (EntityHelper entityHelper = EntityHelper.Create())
            {
                HandleMutation(requestContext, entityHelper, mutation.FkMutation.Value, mutation.TypeOfMutation);
            }

            return true;
        }

        protected virtual ICmsMediaLibraryService GetMediaLibraryService(CmsRequestContext requestContext)
        {
            return this._cmsMediaLibraryService ?? (this._cmsMediaLibraryService = requestContext.GetService<ICmsMediaLibraryService>());
        }

        public List<MediaBrowserFileModel> Query(string query)
        {
            return this.Indexer.QueryIndex(query);
        }

        public virtual void HandleMutation(CmsRequestContext requestContext, EntityHelper entityHelper, uint fkMutation, TypeOfMutation typeOfMutation)
        {
            // Reloading decides the outcome for every mutation type: an existing record is
            // upserted, and a missing one, such as after a delete, is removed by its id.
            var entity = GetMediaLibraryService(requestContext).Details(entityHelper, requestContext, fkMutation);

            if (entity == null)
            {
                Indexer.DeleteFromIndex(new MediaBrowserFileModel() { FkMediaLibrary = fkMutation });
                return;
            }

            Indexer.AddOrUpdateDocument(entity);
        }

        public override bool RecreateFull(CmsRequestContext requestContext)
        {
            using (EntityHelper entityHelper = EntityHelper.Create())
            {
                entityHelper.Transaction();

                MediaLibraryAutoloadModel pager = new MediaLibraryAutoloadModel() { Page = 1, PageSize = 100 };

                // Starts from an empty index so records deleted since the last build disappear.
                this.Indexer.CreateIndex(new MediaBrowserFileModel[0]);

                // Pages until the service returns null or an empty page; with 250 items, pages 1
                // to 3 return 100, 100 and 50, and page 4 ends the loop.
                while (true)
                {
                    List<MediaBrowserFileModel> result = this.GetMediaLibraryService(requestContext).OverviewDetailed(requestContext, pager);

                    if (result == null || result.IsEmpty())
                        break;

                    foreach (var item in result)
                    {
                        this.Indexer.AddOrUpdateDocument(item);
                    }

                    pager.Page++;
                }

                // The transaction is rolled back, so nothing written through this EntityHelper is
                // kept.
                entityHelper.Rollback();

                return true;
            }
        }
    }
}
