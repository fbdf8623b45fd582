/*
 * Encrypts and decrypts UTF-8 strings with AES in CBC mode and PKCS7 padding, carrying the
 * ciphertext as Base64 text. Encrypt and Decrypt set up the cipher from a given AESKey, and
 * GenerateRandomKey makes fresh key and IV pairs for them. The same key and IV must be used on
 * both sides to recover a string.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace OwlLibForUnity.Encript
{
    public static class AESEncript
    {
        public enum KeySizeType
        {
            AES128,
            AES256
        }

        public static string Encrypt(string plainStr, AESKey aesKey)
        {
            using (RijndaelManaged aes = new RijndaelManaged())
            {
                // Key size in bits comes from the key's byte length, so a 32-byte key gives 256.
                aes.KeySize = aesKey.Key.Length * 8;
                // Block size follows the IV length: a 16-byte IV gives 128 bits.
                aes.BlockSize = aesKey.IV.Length * 8;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = aesKey.Key;
                aes.IV = aesKey.IV;
                var data = Encoding.UTF8.GetBytes(plainStr);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decrypt(string encriptedStr, AESKey aesKey)
        {
            using (RijndaelManaged aes = new RijndaelManaged())
            {
                aes.KeySize = aesKey.Key.Length * 8;
                aes.BlockSize = aesKey.IV.Length * 8;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = aesKey.Key;
                aes.IV = aesKey.IV;
                var decryptor = aes.CreateDecryptor();
                // The input is Base64 text as made by Encrypt, so it is decoded to raw bytes
                // before decrypting.
                var decryptedRes = Convert.FromBase64CharArray(encriptedStr.ToCharArray(), 0, encriptedStr.Length);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(decryptedRes, 0, decryptedRes.Length));
            }
        }

        public static AESKey GenerateRandomKey(KeySizeType keySizeType)
        {
            using (RijndaelManaged aes = new RijndaelManaged())
            {
                switch (keySizeType)
                {
                    case KeySizeType.AES128 :
                        aes.KeySize = 128;
                        break;
                    case KeySizeType.AES256 :
                        aes.KeySize = 256;
                        break;
                    // Reached by an integer cast to KeySizeType that is neither named value.
                    default :
                        throw new ArgumentException("AESEncript.GenerateKey, invalid KeySizeType");
                }
                
                // A 128-bit block makes GenerateIV produce 16 bytes, which Encrypt and Decrypt
                // read back as a 128-bit block size.
                aes.BlockSize = 128;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.GenerateKey();
                aes.GenerateIV();

                return new AESKey(aes.Key, aes.IV);
            }
        }
    }
}
