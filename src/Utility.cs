/*
 * Static helpers for request signing and encoding: a Unix-seconds timestamp, a lowercase hex MD5
 * of UTF-8 text, and DES encryption to Base64. The two DES encryption variants share one key
 * constant but differ in how they encode the key and in their IV. DesDecrypt reverses DesEncrypt,
 * and both return "0" instead of throwing.
 */
using JsonFx.Json;using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;


public class Utility
{
    /// <summary>
    /// Js规则的时间戳
    /// </summary>
    private static readonly DateTime UnixTimePoint = new DateTime(1970, 1, 1, 0, 0, 0);
    public static int UnixTimeStamp()
    {
        // Whole seconds since the epoch as of UtcNow, with the fraction dropped by the int cast.
        return (int)(DateTime.UtcNow - UnixTimePoint).TotalSeconds;
    }

    /// <summary>
    /// MD5加密
    /// </summary>
    /// <param name="strToEncrypt">源字符串</param>
    /// <returns>加密结果 小写的MD5</returns>
    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // encrypt bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the encrypted bytes back to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two hex digits: for example, 10 gives "a", which is padded to
            // "0a". The 16 MD5 bytes yield 32 characters, so the final pad changes nothing.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        return hashString.PadLeft(32, '0');
    }

    /// <summary>
    /// DES加密
    /// </summary>
    /// <param name="pToEncrypt"></param>
    /// <returns></returns>
    private const string THEKEY = "CHANGEME";
    public static string Encrypt(string pToEncrypt)
    {
        using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
        {
            byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);
            //建立加密对象的密钥和偏移量，此值重要，不能修改
            des.Key = ASCIIEncoding.ASCII.GetBytes(THEKEY);
            // Key and IV are the same ASCII bytes; DES needs exactly 8 bytes for each, so the
            // constant's length matters.
            des.IV = ASCIIEncoding.ASCII.GetBytes(THEKEY);
            MemoryStream ms = new MemoryStream();
            using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
                cs.Close();
            }
            // Because the key bytes double as the IV, this output differs from DesEncrypt's for
            // the same input.
            string str = Convert.ToBase64String(ms.ToArray());
            ms.Close();
            return str;
        }
    }

    public static string DesEncrypt(string val)
    {
		byte[] byKey = null;
		byte[] IV = {0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF};
		
		try
		{
			byKey = System.Text.Encoding.UTF8.GetBytes(THEKEY);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			byte[] inputByteArray = Encoding.UTF8.GetBytes(val);
			MemoryStream ms = new MemoryStream();
			// Uses a fixed IV shared with DesDecrypt, so equal inputs always give equal
			// ciphertext; any failure, such as a key of the wrong length, returns "0".
			CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(byKey, IV), CryptoStreamMode.Write);
			cs.Write(inputByteArray, 0, inputByteArray.Length);
			cs.FlushFinalBlock();
			return Convert.ToBase64String(ms.ToArray());
		}
		catch(Exception)
		{
			return "0";
		}
    }

	public static string DesDecrypt(string val)
    {
        byte[] byKey = null;
        byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };
        byte[] inputByteArray = new Byte[val.Length];
        try
        {
            byKey = System.Text.Encoding.UTF8.GetBytes(THEKEY);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // The preallocated array is replaced here. Input that is not valid Base64 or fails
            // padding checks returns "0", while a null val throws at val.Length before the try.
            inputByteArray = Convert.FromBase64String(val);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(byKey, IV), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            Encoding encoding = new UTF8Encoding();
            return encoding.GetString(ms.ToArray());
        }
        catch (Exception)
        {
            return "0";
        }
    }
}
