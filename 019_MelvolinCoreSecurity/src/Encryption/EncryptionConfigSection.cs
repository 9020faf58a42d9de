/*
 * Exposes the encryption settings from the configuration section
 * "Melvolin-encryption-configuration": the two key strings and the assembly-qualified encryptor
 * type name, which defaults to the Aes class. GetConfig always returns an object, creating an
 * unattached section when the configuration declares none. In that case the values come from the
 * property defaults, not from a file.
 */
using System.Configuration;

namespace Melvolin.Core.Security.Encryption
{
    public class EncryptionConfigSection : ConfigurationSection
    {
        [ConfigurationProperty("privateKey", IsRequired = true)]
        public string PrivateKey
        {
            get
            {
                return (base["privateKey"] as string);
            }
        }

        [ConfigurationProperty("publicKey", IsRequired = true)]
        public string PublicKey
        {
            get
            {
                return (base["publicKey"] as string);
            }
        }

        [ConfigurationProperty("encryptorType", DefaultValue = "Melvolin.Core.Security.Encryption.Aes, Melvolin.Core.Security")]
        public string EncryptorType
        {
            get
            {
                return (base["encryptorType"] as string);
            }
        }

        public static EncryptionConfigSection GetConfig()
        {
            // The cast throws if the section name is registered with a different section type.
            EncryptionConfigSection section = (EncryptionConfigSection)ConfigurationManager.GetSection("Melvolin-encryption-configuration");
            
            if (section == null)
                section = new EncryptionConfigSection();

            return section;
        }
    }
}
