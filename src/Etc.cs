using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The save format's encryption: AES-256 in CBC mode with a key and IV derived from the given
/// key by SHA-256 and MD5, the cipher text written as Base64.
/// </summary>
public static class Etc
{
    public static string EncryptText(string text, string key)
    {
        using (Aes aes = Create(key))
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
        }
    }

    /// <summary>
    /// Throws on text that is not Base64 or was not encrypted with this key.
    /// </summary>
    public static string DecryptText(string text, string key)
    {
        using (Aes aes = Create(key))
        {
            byte[] cipher = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
        }
    }

    static Aes Create(string key)
    {
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        Aes aes = Aes.Create();
        aes.Key = SHA256.HashData(keyBytes);
        aes.IV = MD5.HashData(keyBytes);
        return aes;
    }
}
