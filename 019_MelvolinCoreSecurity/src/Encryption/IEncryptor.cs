/*
 * Contract pairing raw-byte encryption with decryption; the shown implementations take Base64 text
 * to decrypt.
 */
namespace Melvolin.Core.Security.Encryption
{
    public interface IEncryptor
    {
        string Decrypt(string encryptedData, KeyPair keyPair);
        byte[] Encrypt(string input, KeyPair keyPair);
    }
}
