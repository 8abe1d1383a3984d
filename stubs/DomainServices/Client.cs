// Stand-in for WCF RIA Services' System.ServiceModel.DomainServices.Client, which no registry serves.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace System.ServiceModel.DomainServices.Client
{
    public enum EntityOperationType
    {
        None,
        Insert,
        Update
    }

    public enum EntitySetOperations
    {
        All
    }

    [DataContract(Namespace = "DomainServices")]
    public sealed class ChangeSetEntry
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public object Entity { get; set; }

        [DataMember]
        public EntityOperationType Operation { get; set; }
    }

    [DataContract(Name = "QueryResultOf{0}", Namespace = "DomainServices")]
    public sealed class QueryResult<T>
    {
        public QueryResult(IEnumerable<T> results)
        {
            this.RootResults = results;
        }

        [DataMember]
        public IEnumerable<T> RootResults { get; set; }
    }

    [DataContract(Namespace = "DomainServices")]
    public sealed class DomainServiceFault
    {
    }

    public sealed class RoundtripOriginalAttribute : Attribute
    {
    }

    [DataContract]
    public abstract class Entity : INotifyPropertyChanged
    {
        internal EntityOperationType Operation;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual object GetIdentity()
        {
            return null;
        }

        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (this.Operation == EntityOperationType.None)
            {
                this.Operation = EntityOperationType.Update;
            }
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void ValidateProperty(string propertyName, object value)
        {
            Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName });
        }
    }

    public sealed class EntitySet<T> : IEnumerable<T> where T : Entity
    {
        internal readonly List<T> Entities = new List<T>();

        public void Add(T entity)
        {
            entity.Operation = EntityOperationType.Insert;
            this.Entities.Add(entity);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.Entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public abstract class EntityContainer
    {
        internal readonly Dictionary<Type, IEnumerable<Entity>> EntitySets = new Dictionary<Type, IEnumerable<Entity>>();

        protected void CreateEntitySet<T>(EntitySetOperations operations) where T : Entity
        {
            this.EntitySets.Add(typeof(T), new EntitySet<T>());
        }

        public EntitySet<T> GetEntitySet<T>() where T : Entity
        {
            return (EntitySet<T>)this.EntitySets[typeof(T)];
        }
    }

    public sealed class EntityQuery<T> where T : Entity
    {
        internal EntityQuery(string queryName)
        {
            this.QueryName = queryName;
        }

        public string QueryName { get; private set; }
    }

    public abstract class DomainClient
    {
        internal abstract object Invoke(string operation, IEnumerable<Type> entityTypes, params object[] parameters);
    }

    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        private readonly Uri serviceUri;

        public WebDomainClient(Uri serviceUri)
        {
            this.serviceUri = serviceUri;
        }

        internal override object Invoke(string operation, IEnumerable<Type> entityTypes, params object[] parameters)
        {
            // A relative service address is resolved against the SITE_URL environment variable
            // here, whereas RIA Services resolves it against the address the application was
            // loaded from.
            var address = this.serviceUri.IsAbsoluteUri ? this.serviceUri : new Uri(new Uri(Environment.GetEnvironmentVariable("SITE_URL")), this.serviceUri);
            var factory = new ChannelFactory<TContract>(new BasicHttpBinding(), new EndpointAddress(address));
            foreach (var description in factory.Endpoint.Contract.Operations)
            {
                foreach (var entityType in entityTypes)
                {
                    description.KnownTypes.Add(entityType);
                }
            }
            try
            {
                var channel = factory.CreateChannel();
                var result = typeof(TContract).GetMethod("Begin" + operation).Invoke(channel, parameters.Concat(new object[] { null, null }).ToArray());
                return typeof(TContract).GetMethod("End" + operation).Invoke(channel, new[] { result });
            }
            catch (TargetInvocationException exception)
            {
                throw exception.InnerException;
            }
            finally
            {
                factory.Abort();
            }
        }
    }

    public abstract class DomainContext
    {
        private readonly DomainClient domainClient;

        private EntityContainer entityContainer;

        protected DomainContext(DomainClient domainClient)
        {
            this.domainClient = domainClient;
        }

        public EntityContainer EntityContainer
        {
            get
            {
                return this.entityContainer ?? (this.entityContainer = this.CreateEntityContainer());
            }
        }

        protected abstract EntityContainer CreateEntityContainer();

        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            foreach (var parameter in this.GetType().GetMethod(methodName).GetParameters())
            {
                Validator.ValidateValue(parameters[parameter.Name], new ValidationContext(this, null, null) { MemberName = parameter.Name }, parameter.GetCustomAttributes<ValidationAttribute>());
            }
        }

        /// <summary>
        /// The parameters and flags are dropped, so a query is sent by name alone, unlike RIA
        /// Services, whose query carries its parameters to the service.
        /// </summary>
        protected EntityQuery<T> CreateQuery<T>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where T : Entity
        {
            return new EntityQuery<T>(queryName);
        }

        /// <summary>
        /// Loads synchronously, returns nothing and skips outright any entity whose identity is
        /// already in the set; RIA Services loads asynchronously, returns a LoadOperation and by
        /// default merges server values into the cached entity's unmodified properties.
        /// </summary>
        public void Load<T>(EntityQuery<T> query) where T : Entity
        {
            var result = this.domainClient.Invoke(query.QueryName, this.EntityContainer.EntitySets.Keys);
            var entitySet = this.EntityContainer.GetEntitySet<T>();
            foreach (T entity in (IEnumerable)result.GetType().GetProperty("RootResults").GetValue(result))
            {
                if (!entitySet.Any(e => Equals(e.GetIdentity(), entity.GetIdentity())))
                {
                    entity.Operation = EntityOperationType.None;
                    entitySet.Entities.Add(entity);
                }
            }
        }

        /// <summary>
        /// Submits synchronously and returns nothing, unlike RIA Services, which returns a
        /// SubmitOperation and completes asynchronously.
        /// </summary>
        public void SubmitChanges()
        {
            var changes = this.EntityContainer.EntitySets.Values.SelectMany(s => s).Where(e => e.Operation != EntityOperationType.None).ToList();
            var changeSet = changes.Select((e, i) => new ChangeSetEntry { Id = i, Entity = e, Operation = e.Operation }).ToList();
            var result = (IEnumerable<ChangeSetEntry>)this.domainClient.Invoke("SubmitChanges", this.EntityContainer.EntitySets.Keys, changeSet);
            foreach (var entry in result)
            {
                var entity = changes[entry.Id];
                foreach (var property in entity.GetType().GetProperties().Where(p => p.IsDefined(typeof(DataMemberAttribute))))
                {
                    property.SetValue(entity, property.GetValue(entry.Entity));
                }
                entity.Operation = EntityOperationType.None;
            }
        }
    }
}
