/*
 * Encrypts and decrypts strings with AES, deriving both key and IV from the KeyPair through
 * Rfc2898DeriveBytes. PublicKey serves as the password and the UTF-8 bytes of PrivateKey serve as
 * the salt. Encrypt returns raw ciphertext bytes, while Decrypt expects Base64, so callers
 * round-trip through EncryptToString. Both methods must derive in the same order, key then IV,
 * from identically built generators.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Melvolin.Core.Security.Encryption
{
    public sealed class Aes: IEncryptor
    {
        public string Decrypt(string base64Input, KeyPair keyPair)
        {
            var bytesToBeDecrypted = Convert.FromBase64String(base64Input);
            // Rfc2898DeriveBytes rejects salts shorter than 8 bytes, so PrivateKey must encode to
            // at least 8 UTF-8 bytes.
            byte[] passwordBytes = HashExtensions.ConvertToByteArray(keyPair.PrivateKey);

            string result;

            var aes = new AesManaged();

            var rfc2898DeriveBytes = new Rfc2898DeriveBytes(keyPair.PublicKey, passwordBytes);
            
            // For AES these resolve to a 128-bit block and a 256-bit key.
            aes.BlockSize = aes.LegalBlockSizes[0].MaxSize;
            aes.KeySize = aes.LegalKeySizes[0].MaxSize;
            // Key and IV are consecutive reads from one derivation stream: 256/8 = 32 key bytes,
            // then 128/8 = 16 IV bytes. Swapping the reads yields different values.
            aes.Key = rfc2898DeriveBytes.GetBytes(aes.KeySize / 8);
            aes.IV = rfc2898DeriveBytes.GetBytes(aes.BlockSize / 8);

            ICryptoTransform transform = aes.CreateDecryptor();

            using (MemoryStream memoryStream = new MemoryStream())
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
            {
                cryptoStream.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                cryptoStream.Flush();
                // Closing writes the final padded block before the buffer is read. With a wrong
                // key, this is usually where a CryptographicException surfaces.
                cryptoStream.Close();

                byte[] bytes = memoryStream.ToArray();

                // UTF-8 here matches the ConvertToByteArray encoding used by Encrypt.
                result = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }
                        
            return result;
        }

        public byte[] Encrypt(string input, KeyPair keyPair)
        {
            byte[] plainTextBytes = HashExtensions.ConvertToByteArray(input);

            byte[] passwordBytes = HashExtensions.ConvertToByteArray(keyPair.PrivateKey);

            var aes = new AesManaged();

            var rfc2898DeriveBytes = new Rfc2898DeriveBytes(keyPair.PublicKey, passwordBytes);

            aes.BlockSize = aes.LegalBlockSizes[0].MaxSize;
            aes.KeySize = aes.LegalKeySizes[0].MaxSize;
            aes.Key = rfc2898DeriveBytes.GetBytes(aes.KeySize / 8);
            aes.IV = rfc2898DeriveBytes.GetBytes(aes.BlockSize / 8);

            ICryptoTransform transform = aes.CreateEncryptor();

            using (MemoryStream memoryStream = new MemoryStream())
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
            {
                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                cryptoStream.Flush();
                // The final block is padded, so a 20-byte input yields 32 bytes of ciphertext.
                cryptoStream.Close();

                return memoryStream.ToArray();
            }            
        }
    }
}
