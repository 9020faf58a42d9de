using System;
using System.IO;
using Melvolin.Core.Security.Encryption;
using Xunit;

namespace Backend.Tests
{
    public class EncryptorTests
    {
        [Fact]
        public void CurrentEncryptorRoundTripsWithTheConfiguredKeys()
        {
            var encrypted = Encryptor.Current.Encrypt("user=ana;role=admin");

            Assert.NotEqual("user=ana;role=admin", encrypted);
            Assert.Equal("user=ana;role=admin", Encryptor.Current.Decrypt(encrypted));
            Assert.Equal(new Encryptor(new Aes(), new KeyPair("tests-private-key", "tests-public-key")).Encrypt("user=ana;role=admin"), encrypted);
            Assert.NotEqual(new Encryptor(new Aes()).Encrypt("user=ana;role=admin"), encrypted);
        }

        [Fact]
        public void CurrentEncryptorRefusesAnUnknownConfiguredType()
        {
            var configFile = Path.Combine(Path.GetTempPath(), "encryption-unknown-type.config");
            File.WriteAllText(configFile, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
                .Replace("Encryption.Aes, Melvolin.Core.Security\" />", "Encryption.Rot13, Melvolin.Core.Security\" />"));
            var domain = AppDomain.CreateDomain("unknown-encryptor", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });
            try
            {
                var error = Assert.Throws<NullReferenceException>(() => domain.DoCallBack(ReadCurrentEncryptor));
                Assert.Contains("Melvolin.Core.Security.Encryption.Rot13", error.Message);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void ReadCurrentEncryptor()
        {
            Encryptor.Current.Encrypt("text");
        }
    }
}
