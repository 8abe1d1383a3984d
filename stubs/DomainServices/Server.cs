// Stand-in for WCF RIA Services' System.ServiceModel.DomainServices.Server, which no registry serves.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.DomainServices.Client;
using System.Xml.Linq;

namespace System.ServiceModel.DomainServices.Server
{
    public sealed class QueryAttribute : Attribute
    {
    }

    public sealed class InsertAttribute : Attribute
    {
    }

    public sealed class UpdateAttribute : Attribute
    {
    }

    public sealed class ChangeSet
    {
        public ChangeSet(IEnumerable<ChangeSetEntry> changeSetEntries)
        {
            this.ChangeSetEntries = changeSetEntries;
        }

        public IEnumerable<ChangeSetEntry> ChangeSetEntries { get; private set; }
    }

    [ServiceContract]
    public interface IDomainServiceContract
    {
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message Process(Message request);
    }

    public abstract class DomainService : IDomainServiceContract
    {
        private const string Namespace = "http://tempuri.org/";

        /// <summary>
        /// Calls the matching [Insert] or [Update] method for each entry, sending any entry that is
        /// not an insert to an update method, and always returns true; RIA Services' Submit also
        /// authorizes and validates the change set first and returns false when it has errors.
        /// </summary>
        public virtual bool Submit(ChangeSet changeSet)
        {
            foreach (var entry in changeSet.ChangeSetEntries)
            {
                var attribute = entry.Operation == EntityOperationType.Insert ? typeof(InsertAttribute) : typeof(UpdateAttribute);
                var method = this.GetType().GetMethods().First(m => m.IsDefined(attribute, false) && m.GetParameters()[0].ParameterType == entry.Entity.GetType());
                method.Invoke(this, new[] { entry.Entity });
            }
            return true;
        }

        public Message Process(Message request)
        {
            var action = request.Headers.Action;
            var operation = action.Substring(action.LastIndexOf('/') + 1);
            var queries = this.GetType().GetMethods().Where(m => m.IsDefined(typeof(QueryAttribute), false)).ToList();
            var entityTypes = queries.Select(m => m.ReturnType.GetGenericArguments()[0]).ToList();
            object result;
            if (operation == "SubmitChanges")
            {
                var body = request.GetReaderAtBodyContents();
                body.ReadStartElement(operation, Namespace);
                var entries = (List<ChangeSetEntry>)new DataContractSerializer(typeof(List<ChangeSetEntry>), "changeSet", Namespace, entityTypes).ReadObject(body);
                this.Submit(new ChangeSet(entries));
                result = entries;
            }
            else
            {
                var query = queries.First(m => m.Name == operation);
                result = Activator.CreateInstance(typeof(QueryResult<>).MakeGenericType(query.ReturnType.GetGenericArguments()), query.Invoke(this, null));
            }
            var reply = new XDocument();
            using (var writer = reply.CreateWriter())
            {
                writer.WriteStartElement(operation + "Response", Namespace);
                new DataContractSerializer(result.GetType(), operation + "Result", Namespace, entityTypes).WriteObject(writer, result);
            }
            return Message.CreateMessage(request.Version, action + "Response", reply.CreateReader());
        }
    }
}
