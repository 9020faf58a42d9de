/*
 * Encrypts and decrypts strings with Rijndael in CBC mode. The key is derived from a passphrase
 * and salt through PasswordDeriveBytes, and the ciphertext travels as Base64. MD5 names only the
 * hash used for key derivation; the cipher key is 128 bits. The MD5128 pair hard-wires every
 * parameter, so MD5128Encryption output decrypts only through MD5128Decryption with the same
 * constants. Because the key and IV are fixed, equal inputs always give equal outputs.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Braradex.Mvc.Security{
    public static class MSCrypt
    {

        public static string MD5128Encryption(string textoQueEncriptaremos)
        {

            // The IV string must encode to 16 ASCII bytes to match RijndaelManaged's default
            // 128-bit block, or CreateEncryptor throws.
            return Encriptar(textoQueEncriptaremos,"PASSWORD_PLACEHOLDER","SALT_PLACEHOLDER", "MD5", 1, "IV_PLACEHOLDER16", 128);
            
        }

        public static string Encriptar(string textoQueEncriptaremos, string passBase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            byte[] ByteVectorialIni = Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
            byte[] textoClaroEnBytes = Encoding.UTF8.GetBytes(textoQueEncriptaremos);
            PasswordDeriveBytes password = new PasswordDeriveBytes(passBase, saltValueBytes, hashAlgorithm, passwordIterations);
            // keySize is in bits, so 128 asks for 16 derived bytes.
            byte[] cadenaBytes = password.GetBytes(keySize / 8);
            RijndaelManaged SymmetricKey = new RijndaelManaged();
            SymmetricKey.Mode = CipherMode.CBC;
            ICryptoTransform Encryptor = SymmetricKey.CreateEncryptor(cadenaBytes, ByteVectorialIni);
            System.IO.MemoryStream MemStreamEscritura = new System.IO.MemoryStream();
            CryptoStream EncryptStream = new CryptoStream(MemStreamEscritura, Encryptor, CryptoStreamMode.Write);
            EncryptStream.Write(textoClaroEnBytes, 0, textoClaroEnBytes.Length);
            // Writes the last block with the default PKCS7 padding, so the output length rounds up
            // to a multiple of 16. For example, a 5-byte UTF-8 input gives 16 bytes, which become
            // 24 Base64 characters.
            EncryptStream.FlushFinalBlock();
            byte[] ContenidoStreamEncriptado = MemStreamEscritura.ToArray();
            MemStreamEscritura.Close();
            EncryptStream.Close();
            string ResultadoEncriptado = Convert.ToBase64String(ContenidoStreamEncriptado);
            return ResultadoEncriptado;
        }

        public static string MD5128Decryption(string textoEncriptado)
        {
            return Desencriptar(textoEncriptado, "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "MD5", 1, "IV_PLACEHOLDER16", 128);

        }

        public static string Desencriptar(string textoEncriptado, string passBase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            byte[] ByteVectorialIni = Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
            // Throws FormatException when the input is not valid Base64.
            byte[] TextoCifradoBytes = Convert.FromBase64String(textoEncriptado);
            PasswordDeriveBytes password = new PasswordDeriveBytes(passBase, saltValueBytes, hashAlgorithm, passwordIterations);
            byte[] cadenaBytes = password.GetBytes(keySize / 8);
            RijndaelManaged SymmetricKey = new RijndaelManaged();
            SymmetricKey.Mode = CipherMode.CBC;
            ICryptoTransform Decryptor = SymmetricKey.CreateDecryptor(cadenaBytes, ByteVectorialIni);
            System.IO.MemoryStream memStreamLectura = new System.IO.MemoryStream(TextoCifradoBytes);
            CryptoStream DecryptStream = new CryptoStream(memStreamLectura, Decryptor, CryptoStreamMode.Read);
            // The plaintext is never longer than the ciphertext, so a buffer of ciphertext length
            // is enough; DecryptedByteCount trims it to the real size.
            byte[] TextoPlanoBytes = new byte[TextoCifradoBytes.Length];
            int DecryptedByteCount = DecryptStream.Read(TextoPlanoBytes, 0, TextoPlanoBytes.Length);
            memStreamLectura.Close();
            DecryptStream.Close();
            string cadenaDescifrada = Encoding.UTF8.GetString(TextoPlanoBytes, 0, DecryptedByteCount);

            return cadenaDescifrada;


        }
    }
}
