extern alias standin;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel.Configuration;
using standin::ServiceStandIn;
using Xunit;

// One test at a time: under Mono the service's channels time out or mix up replies when test threads call at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Starts the service stand-in (stubs/ServiceHost) in-process with a temporary data folder, once for the whole run
    // (a client's channel outlives a host it was opened on), for every test that needs CalvaVo's service or driver, on
    // the client endpoints' addresses in Tests.dll.config (App.config's endpoints on this checkout's own ports: tests/Tests.csproj).
    public class ServiceFixture
    {
        private static readonly string folder = Path.Combine(Path.GetTempPath(), "CalvaVoService-" + Guid.NewGuid().ToString("N"));
        private static readonly Lazy<StandInHost> host = new Lazy<StandInHost>(() =>
        {
            var started = new StandInHost(folder, Address("CalvaVoService.ICalvaVo"), Address("DriverCommService.IDriverCommunicationService"));
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                started.Dispose();
                Directory.Delete(folder, true);
            };
            return started;
        });

        public StandInHost Host => host.Value;

        public ServiceFixture() => host.Value.ToString();

        // A file of the stand-in's data folder, read while the stand-in may append to it: Mono refuses a write to a file
        // another handle has open unless that handle shares writing, and the service's call then fails.
        public string Read(string file)
        {
            string path = Path.Combine(folder, file);
            if (!File.Exists(path))
                return string.Empty;
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }

        private static Uri Address(string contract) =>
            ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints.Cast<ChannelEndpointElement>().First(e => e.Contract == contract).Address;
    }

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture> { }
}
