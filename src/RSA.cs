/*
 * Encrypts and decrypts strings with RSA using one embedded XML key, and passes ciphertext around
 * as Base64. Encrypt turns the text into UTF-16 bytes, encrypts them with the public parameters
 * and PKCS#1 v1.5 padding (OAEP off), then Base64-encodes the result. Decrypt reverses these steps
 * with the private parameters. When a helper returns null after a CryptographicException, the
 * Base64 or text conversion that follows throws. In that case, and on any other exception, the
 * public methods return an empty string.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

public class RSA
{

    // 密钥对  
    private static string privateKey = @"<RSA_PRIVATE_KEY_XML>";


    /// <summary>  
    /// 解密  
    /// </summary>  
    /// <param name="base64code">需解密的字符</param>  
    /// <returns></returns>  
    public static string Decrypt(string base64code)
    {

        try
        {
            // UnicodeEncoding is UTF-16 with two bytes per character, and it must match the
            // encoding in Encrypt or the decrypted text comes out garbled.
            UnicodeEncoding ByteConverter = new UnicodeEncoding();
            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
            // ExportParameters(true) below needs the private parts of the key, so it throws if the
            // XML lacks them.
            RSA.FromXmlString(privateKey);
            // Text that is not valid Base64 throws FormatException here, and the catch turns it
            // into an empty string.
            byte[] base64code_temp = Convert.FromBase64String(base64code);

            byte[] temp = RSADecrypt(base64code_temp, RSA.ExportParameters(true), false);

            return ByteConverter.GetString(temp);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            return string.Empty;
        }
    }
    /// <summary>   
    /// 加密  
    /// </summary>   
    /// <param name="toEncryptString">需加密的字符</param>  
    /// <returns></returns>  
    public static string Encrypt(string toEncryptString)
    {
        try
        {
            UnicodeEncoding ByteConverter = new UnicodeEncoding();

            // With PKCS#1 v1.5 padding a 1024-bit key accepts at most 117 bytes, for example,
            // which is 58 characters here, and longer text ends in an empty result.
            byte[] PlainTextFinal = ByteConverter.GetBytes(toEncryptString);

            byte[] CypherTextFinal, ui;
            
            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();

            RSA.FromXmlString(privateKey);

            // ExportParameters(false) carries only the modulus and the exponent, which is enough
            // to encrypt.
            CypherTextFinal = RSAEncrypt(PlainTextFinal, RSA.ExportParameters(false), false);

            string result = Convert.ToBase64String(CypherTextFinal);
          
            return result;

        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            return string.Empty;
        }
    }

    /// <summary>  
    /// RSA加密 RSACryptoServiceProvider.Encrypt()这种方式只能加密定长的明文, 如果明文过长就会 抛出 "Bad Length" 异常  
    /// RSACryptoServiceProvider.Encrypt()提供了第二个 bool 参数，设为 True 时使用 OAEP 填充方式进行加密。  
    /// </summary>  
    /// <param name="DataToEncrypt"></param>  
    /// <param name="RSAKeyInfo"></param>  
    /// <param name="DoOAEPPadding"></param>  
    /// <returns></returns>  
    private static byte[] RSAEncrypt(byte[] DataToEncrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
    {
        try
        {
            // A new provider is created for each call, so the key comes only from the imported
            // parameters.
            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
            RSA.ImportParameters(RSAKeyInfo);
            return RSA.Encrypt(DataToEncrypt, DoOAEPPadding);
        }
        catch (CryptographicException e)
        {
            Console.WriteLine(e.Message);
            return null;
        }
    }
    /// <summary>  
    /// RSA解密，对应于RSA加密  
    /// </summary>  
    /// <param name="DataToDecrypt"></param>  
    /// <param name="RSAKeyInfo"></param>  
    /// <param name="DoOAEPPadding"></param>  
    /// <returns></returns>  
    private static byte[] RSADecrypt(byte[] DataToDecrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
    {
        try
        {
            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
            RSA.ImportParameters(RSAKeyInfo);
            // With false this expects the PKCS#1 v1.5 padding that Encrypt produces, and a key or
            // padding mismatch throws CryptographicException, which makes this return null.
            return RSA.Decrypt(DataToDecrypt, DoOAEPPadding);
        }
        catch (CryptographicException e)
        {
            Console.WriteLine(e.Message);
            return null;
        }
    }
}
