#pragma warning disable 1591

namespace Bridezo.Silverlight.nTier.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.Web;
    using Bridezo.Silverlight.nTier.Services;

    /// <summary>
    /// Tasks
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Bridezo.Silverlight.nTier.Services")]
    public sealed partial class Task : Entity
    {
        
        private System.Nullable<System.DateTime> _addedOn;
        
        private Guid _id;
        
        private string _owner;
        
        private string _subject;
        
        [DataMember()]
        public System.Nullable<System.DateTime> AddedOn
        {
            get
            {
                return this._addedOn;
            }
            set
            {
                // Assigning the current value does nothing: no hooks, no validation and no change
                // events. For AddedOn, replacing null with null also counts as unchanged.
                if ((this._addedOn != value))
                {
                    this.OnAddedOnChanging(value);
                    this.RaiseDataMemberChanging("AddedOn");
                    // Validation runs before the field is written, so if ValidateProperty throws,
                    // the old value stays and neither Changed notification fires.
                    this.ValidateProperty("AddedOn", value);
                    this._addedOn = value;
                    this.RaiseDataMemberChanged("AddedOn");
                    this.OnAddedOnChanged();
                }
            }
        }

        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public Guid Id
        {
            get
            {
                return this._id;
            }
            set
            {
                // Only Id skips RaiseDataMemberChanging and RaiseDataMemberChanged and raises a
                // plain PropertyChanged instead, so a key change is not recorded as a data member
                // edit. Editable(false, AllowInitialValue=true) limits the key to receiving its
                // first value.
                if ((this._id != value))
                {
                    this.OnIdChanging(value);
                    this.ValidateProperty("Id", value);
                    this._id = value;
                    this.RaisePropertyChanged("Id");
                    this.OnIdChanged();
                }
            }
        }
        
        [DataMember()]
        public string Owner
        {
            get
            {
                return this._owner;
            }
            set
            {
                if ((this._owner != value))
                {
                    this.OnOwnerChanging(value);
                    this.RaiseDataMemberChanging("Owner");
                    this.ValidateProperty("Owner", value);
                    this._owner = value;
                    this.RaiseDataMemberChanged("Owner");
                    this.OnOwnerChanged();
                }
            }
        }
        
        [DataMember()]
        public string Subject
        {
            get
            {
                return this._subject;
            }
            set
            {
                if ((this._subject != value))
                {
                    this.OnSubjectChanging(value);
                    this.RaiseDataMemberChanging("Subject");
                    this.ValidateProperty("Subject", value);
                    this._subject = value;
                    this.RaiseDataMemberChanged("Subject");
                    this.OnSubjectChanged();
                }
            }
        }

        /// <summary>
        /// The entity set matches entities by this identity, so two Task instances with the same Id
        /// count as one. Keep it returning the key field.
        /// </summary>
        public override object GetIdentity()
        {
            return this._id;
        }

        /// <summary>
        /// Any of these partial methods left unimplemented in another part of this class is removed
        /// by the compiler together with its calls. The hooks therefore cost nothing unless
        /// implemented.
        /// </summary>
        partial void OnAddedOnChanging(System.Nullable<System.DateTime> value);
        partial void OnAddedOnChanged();
        partial void OnIdChanging(Guid value);
        partial void OnIdChanged();
        partial void OnOwnerChanging(string value);
        partial void OnOwnerChanged();
        partial void OnSubjectChanging(string value);
        partial void OnSubjectChanged();
    }
    
    /// <summary>
    /// The 'TasksDomainContext' domain service.
    /// </summary>
    public sealed class TasksDomainContext : DomainContext
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="TasksDomainContext"/> class.
        /// </summary>
        public TasksDomainContext() : 
                this(new WebDomainClient<ITasksDomainServiceContract>(new Uri("Bridezo-Silverlight-nTier-Services-TasksDomainService.svc", UriKind.Relative)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TasksDomainContext"/> class.
        /// </summary>
        public TasksDomainContext(Uri serviceUri) : 
                this(new WebDomainClient<ITasksDomainServiceContract>(serviceUri))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TasksDomainContext"/> class.
        /// </summary>
        public TasksDomainContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }

        /// <summary>
        /// Gets the set of <see cref="Task"/> entities that can be retrieved using this context and are not marked for deletion.
        /// </summary>
        public EntitySet<Task> Tasks
        {
            get
            {
                // Looks up the set registered by the container constructor, which lists the
                // entities this context loaded or attached.
                return base.EntityContainer.GetEntitySet<Task>();
            }
        }

        /// <summary>
        /// Gets an <see cref="EntityQuery{Task}"/> that can be used to load <see cref="Task"/> entities using this <see cref="DomainContext"/>.
        /// </summary>
        public EntityQuery<Task> GetTasksQuery()
        {
            // Validates the operation's parameters against its rules; GetTasks has none, so null
            // is passed.
            this.ValidateMethod("GetTasksQuery", null);
            // "GetTasks" must match the contract's BeginGetTasks/EndGetTasks pair. The query takes
            // no parameters, is declared free of side effects, and can be composed with further
            // LINQ operators before it is sent.
            return base.CreateQuery<Task>("GetTasks", null, false, true);
        }

        /// <summary>
        /// Creates the entity container for this context.
        /// </summary>
        protected override EntityContainer CreateEntityContainer()
        {
            return new TasksDomainContextEntityContainer();
        }

        /// <summary>
        /// Represents the service contract for the Domain Service for interaction over WCF.
        /// </summary>
        [ServiceContract()]
        public interface ITasksDomainServiceContract
        {
            
            /// <summary>
            /// Contract method corresponding to <see cref="TasksDomainContext.GetTasksQuery"/> for asynchronous invocation.
            /// </summary>
            [FaultContract(typeof(DomainServiceFault), Action="http://tempuri.org/TasksDomainService/GetTasksDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [OperationContract(Action="http://tempuri.org/TasksDomainService/GetTasks", ReplyAction="http://tempuri.org/TasksDomainService/GetTasksResponse", AsyncPattern=true), WebGet()]
            IAsyncResult BeginGetTasks(AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Contract method corresponding to <see cref="TasksDomainContext.GetTasksQuery"/> for asynchronous invocation.
            /// </summary>
            QueryResult<Task> EndGetTasks(IAsyncResult result);
            
            /// <summary>
            /// Contract method for asynchronously submitting changes using this contract.
            /// </summary>
            [FaultContract(typeof(DomainServiceFault), Action="http://tempuri.org/TasksDomainService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [OperationContract(Action="http://tempuri.org/TasksDomainService/SubmitChanges", ReplyAction="http://tempuri.org/TasksDomainService/SubmitChangesResponse", AsyncPattern=true)]
            IAsyncResult BeginSubmitChanges(IEnumerable<ChangeSetEntry> changeSet, AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Contract method for completing the asynchronous submit change operation using this contract.
            /// </summary>
            IEnumerable<ChangeSetEntry> EndSubmitChanges(IAsyncResult result);
        }
        
        /// <summary>
        /// Defines an entity container for this domain context.
        /// </summary>
        internal sealed class TasksDomainContextEntityContainer : EntityContainer
        {
            
            public TasksDomainContextEntityContainer()
            {
                // All lets the client add, edit and remove tasks. Narrowing it makes changes of an
                // omitted kind be rejected on the client before they can reach SubmitChanges.
                this.CreateEntitySet<Task>(EntitySetOperations.All);
            }
        }
    }
}

#pragma warning restore 1591
