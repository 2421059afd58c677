extern alias standin;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel.Configuration;
using standin::ServiceStandIn;
using Xunit;

namespace Tests
{
    // Starts the service stand-in (stubs/ServiceHost) in-process with a temporary data folder, for every test that
    // needs CalvaVo's service or driver, on the client endpoints' addresses in Tests.dll.config (App.config's
    // endpoints on this checkout's own ports: tests/Tests.csproj).
    public class ServiceFixture : IDisposable
    {
        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "CalvaVoService-" + Guid.NewGuid().ToString("N"));
        public StandInHost Host { get; private set; }

        public ServiceFixture() => Start();

        private void Start() => Host = new StandInHost(DataFolder, Address("CalvaVoService.ICalvaVo"), Address("DriverCommService.IDriverCommunicationService"));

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
