/*
 * Pairs an IEncryptor with a KeyPair to offer string-in, string-out encryption. Encrypt returns
 * Base64 through EncryptToString, and Decrypt passes its input straight to the encryptor. Current
 * builds an instance lazily from configuration: it reads the keys, creates the encryptor type by
 * name through CommonFactory, and stores the result under ENCRYPTOR_KEY in ThreadingContext. Later
 * reads from that context return the stored instance.
 */
using Melvolin.Core.Reflection;
using Melvolin.Utils.Threading;

namespace Melvolin.Core.Security.Encryption
{
    public sealed class Encryptor
    {
        private IEncryptor stringEncryptor;

        private const string ENCRYPTOR_KEY = "ENCRYPTOR_KEY";

        public KeyPair KeyPair { get; private set; }

        public Encryptor(IEncryptor stringEncryptor)
        {
            // Uses KeyPair's parameterless constructor, so the key strings are its placeholder
            // values.
            KeyPair = new KeyPair();
            this.stringEncryptor = stringEncryptor;
        }

        public Encryptor(IEncryptor stringEncryptor, KeyPair keyPair)
        {
            this.KeyPair = keyPair;
            this.stringEncryptor = stringEncryptor;
        }

        public static Encryptor Current
        {
            get
            {
                if (ThreadingContext.GetData(ENCRYPTOR_KEY) == null)
                {
                    EncryptionConfigSection config = EncryptionConfigSection.GetConfig();
                    // Only the two key strings come from configuration, so Length keeps KeyPair's
                    // default of 1024.
                    KeyPair keyPair = new KeyPair(config.PrivateKey, config.PublicKey);
                    var stringEncryptor = CommonFactory.Create<IEncryptor>(config.EncryptorType);
                    Encryptor encryptor = new Encryptor(stringEncryptor, keyPair);
                    ThreadingContext.SetData(ENCRYPTOR_KEY, encryptor);
                }

                return (Encryptor)ThreadingContext.GetData(ENCRYPTOR_KEY);
            }
        }

        public string Encrypt(string data)
        {
            return this.stringEncryptor.EncryptToString(data, this.KeyPair);
        }

        public string Decrypt(string encryptedData)
        {
            return this.stringEncryptor.Decrypt(encryptedData, this.KeyPair);
        }

        private void AssignKeyPair(KeyPair keyPair)
        {
            this.KeyPair = keyPair;
        }

    }
}
