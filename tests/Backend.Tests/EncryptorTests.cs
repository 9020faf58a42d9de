using Melvolin.Core.Security.Encryption;
using Xunit;

namespace Backend.Tests
{
    public class EncryptorTests
    {
        [Fact]
        public void CurrentEncryptorRoundTripsThroughTheConfiguredAes()
        {
            var encrypted = Encryptor.Current.Encrypt("user=ana;role=admin");

            Assert.NotEqual("user=ana;role=admin", encrypted);
            Assert.Equal("user=ana;role=admin", Encryptor.Current.Decrypt(encrypted));
        }
    }
}
