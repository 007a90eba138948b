/*
 * Turns text into Base64 DES ciphertext and back. Both directions build their cipher through
 * CreateDES, so a text can only be read back with the same key string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES 加密解密：8 位密钥同时作 Key 和 IV，密文为 Base64 文本。
/// </summary>
public class StringEncryption
{
    public static string EncryptDES(string encryptString, string key)
    {
        using (DES des = CreateDES(key))
        using (MemoryStream ms = new MemoryStream())
        {
            // The CryptoStream has to be disposed before ms.ToArray, because disposing it writes
            // the final padded block; reading the buffer inside this block would lose the last
            // block.
            using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                // A null input is encrypted as an empty string, so it comes back from DecryptDES
                // as "".
                byte[] input = Encoding.UTF8.GetBytes(encryptString ?? string.Empty);
                cs.Write(input, 0, input.Length);
            }
            return Convert.ToBase64String(ms.ToArray());
        }
    }

    /// <summary>
    /// Null, empty or unreadable text (e.g. saved under another key) gives "".
    /// </summary>
    public static string DecryptDES(string decryptString, string key)
    {
        if (string.IsNullOrEmpty(decryptString))
        {
            return string.Empty;
        }
        try
        {
            // Bad Base64 throws FormatException, and a wrong key or damaged data throws
            // CryptographicException. Both are caught below and give "", but any other exception
            // still reaches the caller.
            byte[] input = Convert.FromBase64String(decryptString);
            using (DES des = CreateDES(key))
            using (ICryptoTransform decryptor = des.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(input, 0, input.Length));
            }
        }
        catch (FormatException)
        {
            return string.Empty;
        }
        catch (CryptographicException)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// The key's UTF-8 bytes are used as both Key and IV, so DES accepts a key only if its UTF-8
    /// form fills its key size.
    /// </summary>
    private static DES CreateDES(string key)
    {
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        DES des = DES.Create();
        des.Key = keyBytes;
        des.IV = keyBytes;
        return des;
    }
}
