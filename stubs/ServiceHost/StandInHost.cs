// Stand-in host for CalvaVo's Windows service and driver: serves ICalvaVo and IDriverCommunicationService on
// 127.0.0.1 (NetTcpBinding, no security). Run as a program (ports and data folder from ServiceHost.exe.config;
// a line "report <path> [args]" on stdin reports a process) or in-process by tests.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;
using CalvaVo.CalvaVoService;
using CalvaVo.DriverCommService;

namespace ServiceStandIn
{
    // Mono's formatter leaves a synchronous operation's known types ([ServiceKnownType(typeof(string[]))] on the
    // registry operations, whose values travel as object) out of its serializers: hand them over here.
    public class KnownTypesSerializerBehavior : DataContractSerializerOperationBehavior
    {
        private readonly OperationDescription operation;
        public KnownTypesSerializerBehavior(OperationDescription operation) : base(operation) => this.operation = operation;

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes) =>
            base.CreateSerializer(type, name, ns, (knownTypes ?? new Type[0]).Union(operation.KnownTypes).ToList());
    }

    public sealed class StandInHost : IDisposable
    {
        private readonly ServiceHost serviceHost, driverHost;
        public CalvaVoService Service { get; }
        public DriverService Driver { get; }

        public StandInHost(string dataFolder, Uri serviceAddress, Uri driverAddress)
        {
            Directory.CreateDirectory(dataFolder);
            Driver = new DriverService();
            Service = new CalvaVoService(dataFolder, Driver);
            // Sessions stay open while the client idles (the driver channel waits for processes indefinitely).
            var binding = new NetTcpBinding(SecurityMode.None) { ReceiveTimeout = TimeSpan.FromDays(10) };
            serviceHost = new ServiceHost(Service);
            foreach (var operation in serviceHost.AddServiceEndpoint(typeof(ICalvaVo), binding, serviceAddress).Contract.Operations)
            {
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operation.Behaviors.Add(new KnownTypesSerializerBehavior(operation));
            }
            driverHost = new ServiceHost(Driver);
            driverHost.AddServiceEndpoint(typeof(IDriverCommunicationService), binding, driverAddress);
            // CalvaVo keeps a session open for each thread that has called: Mono counts each as a call, 50 at most by default
            foreach (var host in new[] { serviceHost, driverHost })
                host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentCalls = int.MaxValue, MaxConcurrentSessions = int.MaxValue, MaxConcurrentInstances = int.MaxValue });
            try
            {
                serviceHost.Open();
                driverHost.Open();
            }
            catch (Exception)
            {
                Dispose();
                throw;
            }
        }

        public static Uri ServiceAddress(int port) => new Uri("net.tcp://127.0.0.1:" + port + "/CalvaVo");
        public static Uri DriverAddress(int port) => new Uri("net.tcp://127.0.0.1:" + port + "/DriverCommService");

        public void Dispose()
        {
            foreach (var host in new[] { driverHost, serviceHost })
                try { host.Close(); } catch (Exception) { host.Abort(); }
        }

        private static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            string dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings["DataFolder"]);
            using (var host = new StandInHost(dataFolder, ServiceAddress(int.Parse(settings["CalvaVoPort"])), DriverAddress(int.Parse(settings["DriverPort"]))))
            {
                Console.WriteLine("CalvaVo service stand-in: {0} and {1}, data in {2}", ServiceAddress(int.Parse(settings["CalvaVoPort"])), DriverAddress(int.Parse(settings["DriverPort"])), dataFolder);
                Console.WriteLine("Type \"report <path> [args]\" to report a process, \"quit\" to stop.");
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    line = line.Trim();
                    if (!line.StartsWith("report "))
                        continue;
                    line = line.Substring(7).Trim();
                    int end = line.StartsWith("\"") ? line.IndexOf('"', 1) : line.IndexOf(' ');
                    string path = end < 0 ? line.Trim('"') : line.Substring(0, end).Trim('"');
                    string args = end < 0 ? "" : line.Substring(end + 1).Trim();
                    Task.Run(() =>
                    {
                        try { host.Driver.Report(path, args, TimeSpan.FromMinutes(5)); }
                        catch (Exception ex) { Console.WriteLine("driver: cannot report {0}: {1}", path, ex.Message); }
                    });
                }
                if (line == null)
                    Thread.Sleep(Timeout.Infinite); // no console: serve until killed
            }
        }
    }
}
