/**
 * --------------
 * To use this extension:
 * GetString: To be used instead of PlayerPrefs.GetString
 * GetInt: To be used instead of PlayerPrefs.GetInt
 * SetString: To be used instead of PlayerPrefs.SetString
 * SetInt: To be used instead of SetInt
 * HasKey: To be used instead of PlayerPrefs.HasKey
 */

using System.Security.Cryptography;
using System.Text;
using System.IO;
using System;
using UnityEngine;

/// <summary>
/// Stores each setting under an encrypted key with an encrypted value. Only Base64 text is ever
/// written to PlayerPrefs.
/// </summary>
class Crypt : MonoBehaviour {
    /// <summary>
    /// sKy and sIV must each encode to exactly 32 UTF-8 bytes, matching the 256-bit key and block
    /// size set below.
    /// </summary>
    private static String sKy = "YOUR_32_CHAR_ENCRYPTION_KEY_HERE";
    private static String sIV = "YOUR_32_CHAR_INITIALIZATION_VECT";

    public static string GetString(string key, string def) {
        string keyEnc = Encrypt(key);
        return PlayerPrefs.HasKey(keyEnc) ? Decrypt(PlayerPrefs.GetString(keyEnc)) : def;
    }

    public static string GetString(string key) {

        string keyEnc = Encrypt(key);
        return Decrypt(PlayerPrefs.GetString(keyEnc));
    }

    /// <summary>
    /// Int32.Parse throws if the stored text is not an integer. The overload with a default avoids
    /// reading an absent key.
    /// </summary>
    public static int GetInt(string key) {

        string keyEnc = Encrypt(key);
        return Int32.Parse(Decrypt(PlayerPrefs.GetString(keyEnc)));
    }

    public static int GetInt(string key, int def) {
        string keyEnc = Encrypt(key);
        return PlayerPrefs.HasKey(keyEnc) ? Int32.Parse(Decrypt(PlayerPrefs.GetString(keyEnc))) : def;
    }

    /// <summary>
    /// Returns the stored cipher text undecrypted, or string.Empty when the key is absent.
    /// </summary>
    public static string GetRaw(string key) {
        string keyEnc = Encrypt(key);
        return PlayerPrefs.HasKey(keyEnc) ? PlayerPrefs.GetString(keyEnc) : string.Empty;
    }

    public static void SetString(string key, string val) {
        string keyEnc = Encrypt(key);
        PlayerPrefs.SetString(keyEnc, Encrypt(val));
    }

    public static void SetInt(string key, int val) {
        string keyEnc = Encrypt(key);
        PlayerPrefs.SetString(keyEnc, Encrypt(val.ToString()));
    }

    public static bool HasKey(string key) {
        string keyEnc = Encrypt(key);
        return PlayerPrefs.HasKey(keyEnc);
    }

    // Encrypt a string. Return a encrypted cipher Text
    public static String Encrypt(string prm_text_to_encrypt) {
        // Key and IV are fixed, so the same text always gives the same cipher text. That is what
        // lets an encrypted key name find its PlayerPrefs entry again.
        String sEncrypted = prm_text_to_encrypt;
        RijndaelManaged myRijndael = new RijndaelManaged();
        // Zero padding fills the input to a multiple of 32 bytes. "10" becomes one block, and its
        // Base64 text is 44 characters.
        myRijndael.Padding = PaddingMode.Zeros;
        //set the mode for operation of the algorithm   
        myRijndael.Mode = CipherMode.CBC;
        myRijndael.KeySize = 256;
        myRijndael.BlockSize = 256;
        byte[] encrypted;
        byte[] toEncrypt;
        byte[] key = new byte[8];
        byte[] vector = new byte[8];
        //Set the key from a UTF8 string we will make sure 
        //the key is not longer then 32 chars. This is a 
        //limitation of the algorithm to create a 256 bit key.
        key = System.Text.Encoding.UTF8.GetBytes(sKy);
        vector = System.Text.Encoding.UTF8.GetBytes(sIV);
        // Create an encryptor to perform the stream transform.
        ICryptoTransform encryptor = myRijndael.CreateEncryptor(key, vector);

        // Create the streams used for encryption. 
        MemoryStream msEncrypt = new MemoryStream();
        CryptoStream encStream = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
        toEncrypt = System.Text.Encoding.UTF8.GetBytes(sEncrypted);
        encStream.Write(toEncrypt, 0, toEncrypt.Length);
        // Writes the final padded block. Without it the last block is missing from the output.
        encStream.FlushFinalBlock();
        encrypted = msEncrypt.ToArray();

        /* Return the encrypted bytes as a BASE64 encoded string */
        return Convert.ToBase64String(encrypted);
    }

    // Decrypt a string. Return a DEcrypted clear string
    public static String Decrypt(string prm_text_to_decrypt) {
        String sEncrypted = prm_text_to_decrypt;
        RijndaelManaged myRijndael = new RijndaelManaged();
        myRijndael.Padding = PaddingMode.Zeros;
        //set the mode for operation of the algorithm    
        myRijndael.Mode = CipherMode.CBC;
        myRijndael.KeySize = 256;
        myRijndael.BlockSize = 256;
        byte[] decrypted;
        byte[] key = new byte[8];
        byte[] vector = new byte[8];
        //Set the key from a UTF8 string we will make sure 
        //the key is not longer then 32 chars. This is a 
        //limitation of the algorithm to create a 256 bit key.
        key = System.Text.Encoding.UTF8.GetBytes(sKy);
        vector = System.Text.Encoding.UTF8.GetBytes(sIV);
        // Create a decrytor to perform the stream transform.
        ICryptoTransform decryptor = myRijndael.CreateDecryptor(key, vector);

        // Create the streams used for decryption.
        byte[] encrypted = Convert.FromBase64String(sEncrypted);
        // The cipher text is never shorter than the plain text under zero padding, so this length
        // is enough.
        decrypted = new byte[encrypted.Length];
        MemoryStream msDecrypt = new MemoryStream(encrypted);
        CryptoStream decStream = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
        decStream.Read(decrypted, 0, decrypted.Length);

        // Strips the zero padding, which also drops any zero characters the stored value really
        // ended with.
        return System.Text.Encoding.UTF8.GetString(decrypted).TrimEnd('\0');
    }
}
