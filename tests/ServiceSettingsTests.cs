using CalvaVo;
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
            Assert.True(CSM.Get().WriteHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "CustomProfileName", "Travel", 1));
            CSM.Get().Close(); // as the main window does when it is disposed
            service.Restart();
            Assert.Equal("Travel", CurrentData.CustomProfileNameValue());
        }
    }
}
