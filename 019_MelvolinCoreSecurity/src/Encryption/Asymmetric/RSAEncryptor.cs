/*
 * Encrypts strings with RSA using OAEP padding (the true flag), loading the public XML to encrypt
 * and the private XML to decrypt. The size passed to the constructor is replaced by the key that
 * FromXmlString loads. Text is encoded as UTF-32, four bytes per character. With a 1024-bit key
 * and OAEP-SHA1, at most 128 - 42 = 86 bytes fit, which is 21 characters. Encrypt returns raw
 * bytes, while Decrypt expects Base64 input.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security;

namespace Melvolin.Core.Security.Encryption.Asymmetric
{
    public class RSAEncryptor : IEncryptor
    {
        public string Decrypt(string encryptedData, KeyPair keyPair)
        {
            var rsaServiceProvider = new RSACryptoServiceProvider(keyPair.Length);
            rsaServiceProvider.FromXmlString(keyPair.PrivateKey);

            byte[] bytesToBeDecrypted = Convert.FromBase64String(encryptedData);

            return Encoding.UTF32.GetString(rsaServiceProvider.Decrypt(bytesToBeDecrypted, true));            
        }

        public byte[] Encrypt(string input, KeyPair keyPair)
        {
            RSACryptoServiceProvider rsaServiceProvider = new RSACryptoServiceProvider(keyPair.Length);
            rsaServiceProvider.FromXmlString(keyPair.PublicKey);

            byte[] bytesToBeEncrypted = Encoding.UTF32.GetBytes(input);

            return rsaServiceProvider.Encrypt(bytesToBeEncrypted, true);
        }
    }
}
