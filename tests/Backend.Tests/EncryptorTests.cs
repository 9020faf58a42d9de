/*
 * Checks Encryptor.Current three ways: it must round-trip a text, give the same ciphertext as an
 * encryptor built with the configured key pair, and differ from an encryptor built without keys.
 * The failure cases copy the running configuration file with one text replaced and read
 * Encryptor.Current inside a fresh AppDomain that uses the copy. The altered configuration is read
 * only in that domain, and the running domain keeps its own.
 */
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
            // Equal output for equal keys shows that encryption with a given key pair is
            // deterministic.
            Assert.Equal(new Encryptor(new Aes(), new KeyPair("tests-private-key", "tests-public-key")).Encrypt("user=ana;role=admin"), encrypted);
            Assert.NotEqual(new Encryptor(new Aes()).Encrypt("user=ana;role=admin"), encrypted);
        }

        [Fact]
        public void CurrentEncryptorRefusesAnUnknownConfiguredType()
        {
            // Swapping the Aes type name for an unknown one must throw a NullReferenceException
            // whose message names the unknown type.
            var error = Assert.Throws<NullReferenceException>(() => ReadCurrentEncryptorWith(
                "Encryption.Aes, Melvolin.Core.Security\" />", "Encryption.Rot13, Melvolin.Core.Security\" />"));
            Assert.Contains("Melvolin.Core.Security.Encryption.Rot13", error.Message);
        }

        [Fact]
        public void CurrentEncryptorRefusesASectionWithoutKeys()
        {
            // .NET Framework refuses the section for its missing attributes; Mono reads them as
            // empty, and the key derivation refuses the empty key.
            Assert.ThrowsAny<Exception>(() => ReadCurrentEncryptorWith(
                "privateKey=\"tests-private-key\" publicKey=\"tests-public-key\" ", ""));
        }

        /// <summary>
        /// Reads Encryptor.Current in an AppDomain whose configuration is the test one with a
        /// replacement.
        /// </summary>
        private static void ReadCurrentEncryptorWith(string oldText, string newText)
        {
            // A GUID in the name gives each call its own file, which the finally block deletes
            // once the domain that read it is unloaded.
            var configFile = Path.Combine(Path.GetTempPath(), "encryption-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(configFile, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace(oldText, newText));
            var domain = AppDomain.CreateDomain("encryptor", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });
            try
            {
                // DoCallBack runs the static method inside the new domain, and an exception thrown
                // there comes back across the boundary to the caller's Assert.
                domain.DoCallBack(ReadCurrentEncryptor);
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(configFile);
            }
        }

        private static void ReadCurrentEncryptor()
        {
            Encryptor.Current.Encrypt("text");
        }
    }
}
