/*
 * Stand-in of the CMS's mutation tracking: each change is recorded in the database and handed to
 * the handlers once its transaction has committed; at start the host rebuilds what they keep.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.TrackMutations
{
    public enum TypeOfMutation
    {
        Create,
        Modify,
        Delete
    }

    public class TrackMutationModel
    {
        public uint FkSource { get; set; }
        public uint? FkMutation { get; set; }
        public TypeOfMutation TypeOfMutation { get; set; }
    }

    public interface IMutationHandler
    {
        bool HandleMutation(CmsRequestContext requestContext, TrackMutationModel mutation);
        bool RecreateFull(CmsRequestContext requestContext);
    }

    public class MutationLoggerHelper
    {
        private readonly IServiceProvider _services;

        public MutationLoggerHelper(IServiceProvider services)
        {
            _services = services;
        }

        /// <summary>Id of a source of mutations, recorded on first use.</summary>
        public uint SourceId(EntityHelper entityHelper, string name)
        {
            entityHelper.Execute("INSERT OR IGNORE INTO mutation_source (name) VALUES (@p0)", name);
            return Convert.ToUInt32(entityHelper.Scalar("SELECT id FROM mutation_source WHERE name = @p0", name));
        }

        public void Log(CmsRequestContext requestContext, EntityHelper entityHelper, uint fkSource, uint fkMutation, TypeOfMutation typeOfMutation)
        {
            entityHelper.Execute("INSERT INTO track_mutation (fk_source, fk_mutation, type_of_mutation, date_created) VALUES (@p0, @p1, @p2, @p3)",
                fkSource, fkMutation, typeOfMutation, DateTime.Now);
            var mutation = new TrackMutationModel { FkSource = fkSource, FkMutation = fkMutation, TypeOfMutation = typeOfMutation };
            if (entityHelper.InTransaction)
                entityHelper.OnCommitSuccesfull += () => Dispatch(requestContext, mutation);
            else
                Dispatch(requestContext, mutation);
        }

        private void Dispatch(CmsRequestContext requestContext, TrackMutationModel mutation)
        {
            foreach (IMutationHandler handler in _services.GetServices<IMutationHandler>())
                handler.HandleMutation(requestContext, mutation);
        }

        /// <summary>Lets every handler rebuild, on a request context of the host's own.</summary>
        public void RecreateAll()
        {
            using IServiceScope scope = _services.CreateScope();
            var requestContext = new CmsRequestContext(new DefaultHttpContext { RequestServices = scope.ServiceProvider });
            foreach (IMutationHandler handler in scope.ServiceProvider.GetServices<IMutationHandler>())
                handler.RecreateFull(requestContext);
        }
    }

    public abstract class DefaultMutationHandler<TEntity> : IMutationHandler
    {
        protected readonly MutationLoggerHelper LoggerHelper;
        protected readonly IServiceScopeFactory ServiceScopeFactory;
        private uint? _fkSource;

        protected DefaultMutationHandler(MutationLoggerHelper loggerHelper, IServiceScopeFactory serviceScopeFactory)
        {
            LoggerHelper = loggerHelper;
            ServiceScopeFactory = serviceScopeFactory;
        }

        /// <summary>The source of this handler's mutations: its entity type.</summary>
        public uint FkSource => _fkSource ?? SourceId(null);

        private uint SourceId(EntityHelper entityHelper)
        {
            if (_fkSource == null)
            {
                using EntityHelper own = entityHelper == null ? EntityHelper.Create() : null;
                _fkSource = LoggerHelper.SourceId(entityHelper ?? own, typeof(TEntity).Name);
            }
            return _fkSource.Value;
        }

        public virtual bool HandleMutation(CmsRequestContext requestContext, TrackMutationModel mutation) => false;

        public virtual bool RecreateFull(CmsRequestContext requestContext) => false;

        public void AddMutation(CmsRequestContext requestContext, EntityHelper entityHelper, uint fkMutation, TypeOfMutation typeOfMutation)
        {
            LoggerHelper.Log(requestContext, entityHelper, SourceId(entityHelper), fkMutation, typeOfMutation);
        }
    }
}
