// Stand-in for WCF RIA Services' System.ServiceModel.DomainServices.Hosting, which no registry serves.
using System.ServiceModel.DomainServices.Server;

namespace System.ServiceModel.DomainServices.Hosting
{
    public sealed class EnableClientAccessAttribute : Attribute
    {
    }

    public class DomainServiceHost : ServiceHost
    {
        public DomainServiceHost(Type domainServiceType, params Uri[] baseAddresses)
            : base(domainServiceType, baseAddresses)
        {
            // One catch-all operation here; RIA Services builds one per method.
            this.AddServiceEndpoint(typeof(IDomainServiceContract), new BasicHttpBinding(), domainServiceType.FullName.Replace('.', '-') + ".svc");
        }
    }
}
