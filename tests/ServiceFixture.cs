extern alias standin;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;
using standin::ServiceStandIn;
using Xunit;

namespace Tests
{
    // Starts the service stand-in (stubs/ServiceHost) in-process, on the addresses of the client endpoints in
    // App.config, with a temporary data folder, for every test that needs CalvaVo's service or driver.
    public class ServiceFixture : IDisposable
    {
        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "CalvaVoService-" + Guid.NewGuid().ToString("N"));
        public StandInHost Host { get; private set; }

        public ServiceFixture() => Start();

        // A test run in another checkout may hold the ports: wait for it (up to three minutes).
        private void Start()
        {
            for (var deadline = DateTime.Now.AddMinutes(3); ; Thread.Sleep(1000))
                try
                {
                    Host = new StandInHost(DataFolder, Address("CalvaVoService.ICalvaVo"), Address("DriverCommService.IDriverCommunicationService"));
                    return;
                }
                catch (AddressAlreadyInUseException) when (DateTime.Now < deadline) { }
        }

        private static Uri Address(string contract) =>
            ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints.Cast<ChannelEndpointElement>().First(e => e.Contract == contract).Address;

        public void Restart()
        {
            Host.Dispose();
            Start();
        }

        public void Dispose()
        {
            Host.Dispose();
            Directory.Delete(DataFolder, true);
        }
    }

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture> { }
}
