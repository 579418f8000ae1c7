using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES text encryption of the product (trial file lines, the registry password): the first 8
/// bytes of the key are both the DES key and the IV (CBC, PKCS7); the cipher text is Base64.
/// In the global namespace, so that common (008) and ZaltaLin (006) both call it unqualified.
/// </summary>
public class CDrasavelManaged
{
    public static string EncryptDES(string encryptString, string encryptKey)
    {
        byte[] key = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
        byte[] data = Encoding.UTF8.GetBytes(encryptString);
        using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key, key), CryptoStreamMode.Write))
                cs.Write(data, 0, data.Length);
            return Convert.ToBase64String(ms.ToArray());
        }
    }

    public static string DecryptDES(string decryptString, string decryptKey)
    {
        byte[] key = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
        byte[] data = Convert.FromBase64String(decryptString);
        using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, key), CryptoStreamMode.Write))
                cs.Write(data, 0, data.Length);
            return Encoding.UTF8.GetString(ms.ToArray());
        }
    }
}
