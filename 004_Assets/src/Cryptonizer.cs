/*
 * Writes a string to a file as Rijndael ciphertext of its UTF-16 bytes and reads it back, with
 * both directions taking the key and the initialization vector from the same key string.
 */
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class Cryptonizer
{
    public static bool IsFileExist(string FilePath)
    {
        if (File.Exists(FilePath))
            return true;
        else
            return false;
    }

    public static void Encrypt(string arg_Source, string arg_TargetPath, string arg_FileName, string arg_Key)
    {
        byte[] Key, Source;
        UnicodeEncoding Unicoding = new UnicodeEncoding();
        try
        {
            Key = Unicoding.GetBytes(arg_Key);
            FileStream fs = new FileStream(arg_TargetPath + "/" + arg_FileName, FileMode.Create);
            RijndaelManaged Rijndael = new RijndaelManaged();
            // The key bytes also serve as the IV, which must match the 16-byte block, so the key
            // string must be 8 UTF-16 characters; any exception is swallowed and the caller is
            // told nothing.
            CryptoStream cs = new CryptoStream(fs, Rijndael.CreateEncryptor(Key, Key), CryptoStreamMode.Write);
            Source = Unicoding.GetBytes(arg_Source);

            int i;
            for (i = 0; i < Source.Length; i++)
                cs.WriteByte(Source[i]);

            cs.Close();
            fs.Close();
        }
        catch
        {
        }
    }

    public static string Decrypt(string arg_SourcePath, string arg_FileName, string arg_Key)
    {
        byte[] Key, Target;
        UnicodeEncoding Unicoding = new UnicodeEncoding();
        try
        {
            Key = Unicoding.GetBytes(arg_Key);
            FileStream fs = new FileStream(arg_SourcePath + "/" + arg_FileName, FileMode.Open);
            RijndaelManaged Rijndael = new RijndaelManaged();
            CryptoStream cs = new CryptoStream(fs, Rijndael.CreateDecryptor(Key, Key), CryptoStreamMode.Read);
            // Ciphertext is never shorter than its plaintext, so a buffer of the file's length
            // holds it all; ReadAtLeast stops at end of stream and returns the real decrypted byte
            // count.
            Target = new byte[fs.Length];

            int i;
            i = cs.ReadAtLeast(Target, (int)fs.Length, false);

            cs.Close();
            fs.Close();
            return Unicoding.GetString(Target, 0, i);
        }
        catch
        {
        }
        // Reached on any failure, such as a missing file or a wrong key.
        return (null);
    }
}
