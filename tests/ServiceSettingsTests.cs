using CalvaVo;
using Microsoft.Win32;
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
            Assert.True(CSM.Get().WriteHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "KernelLockdown", "0", 1));
            CSM.Get().Close(); // as the main window does when it is disposed
            service.Restart();
            Assert.Equal("0", CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "KernelLockdown", RegistryValueKind.String));
        }
    }
}
