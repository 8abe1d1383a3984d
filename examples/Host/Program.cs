/*
 * Hosts TasksDomainService at the base address given as the first argument, prints the first
 * endpoint's address and serves until Enter is pressed.
 */
using System;
using System.ServiceModel.DomainServices.Hosting;
using Bridezo.Silverlight.nTier.Services;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = new DomainServiceHost(typeof(TasksDomainService), new Uri(args[0]));
            host.Open();
            Console.WriteLine(host.Description.Endpoints[0].Address);
            Console.ReadLine();
            host.Close();
        }
    }
}
