using Xunit;

namespace Tests
{
    public class NordaRelTests
    {
        [Fact]
        public void FormBuilds()
        {
            using (var form = new NordaRel.NordaRel())
                Assert.Equal("NordaRel", form.Name);
        }
    }
}
