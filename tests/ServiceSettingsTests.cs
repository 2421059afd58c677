using System.ServiceModel;
using CalvaVo.CalvaVoService;
using Xunit;

namespace Tests
{
    [Collection("Service")]
    public class ServiceSettingsTests
    {
        private readonly ServiceFixture service;
        public ServiceSettingsTests(ServiceFixture service) => this.service = service;

        [Fact]
        public void SettingWrittenThroughClientReadsBackAfterServiceRestart()
        {
            using (var factory = new ChannelFactory<ICalvaVo>("NetTcpBinding_ICalvaVo"))
                Assert.True(factory.CreateChannel().WriteHKLMRegistryValue(@"SOFTWARE\Spynet", "SpynetReporting", "2", 4));
            service.Restart();
            using (var factory = new ChannelFactory<ICalvaVo>("NetTcpBinding_ICalvaVo"))
                Assert.Equal(2, factory.CreateChannel().ReadHKLMRegistryValue(@"SOFTWARE\Spynet", "SpynetReporting", 4));
        }
    }
}
