/*
 * Encrypts and decrypts strings for query strings. The public methods use DES with a fixed IV and
 * the UTF-8 bytes of a key string, and produce or read Base64 text. The private overloads use
 * Rijndael with a key and IV derived from a key and salt, and the encrypting one URL-encodes its
 * Base64 output. The static key field is shared state that every DES call overwrites, so it holds
 * the last key string used.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Jalrevik.DG.Helpers
{
    public class CrypthHelper
    {
        private static string mkey = "KEY_HERE";

        private static Byte[] key = new Byte[] { };
        private static Byte[] IV = new Byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef };

        /// <summary>
        /// Encrypt browseId to be used in query string
        /// </summary>
        public static string EncryptQueryString(string inputText)
        {
            return Encrypt(inputText, mkey);
        }

        /// <summary>
        /// Decrypt query string parameter
        /// </summary>
        public static string DecryptQueryString(string inputText)
        {
            // Query-string decoding turns '+' into spaces, so spaces are put back as '+' before
            // the Base64 parse.
            inputText = inputText.Replace(" ", "+");
            return Decrypt(inputText, mkey);
        }

        public static string Decrypt(string stringToDecrypt, string sEncryptionKey)
        {
            byte[] inputByteArray = new byte[stringToDecrypt.Length + 1];
            try
            {
                // DES needs an 8-byte key, so the key string must encode to exactly 8 UTF-8 bytes
                // or CreateDecryptor throws and the method returns null.
                key = System.Text.Encoding.UTF8.GetBytes(sEncryptionKey);
                var des = new DESCryptoServiceProvider();
                inputByteArray = Convert.FromBase64String(stringToDecrypt);
                var ms = new MemoryStream();
                var cs = new CryptoStream(ms, des.CreateDecryptor(key, IV), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock decrypts the last block and strips its padding; a wrong key or
                // damaged text usually fails here with a CryptographicException.
                cs.FlushFinalBlock();
                Encoding encoding = Encoding.UTF8;
                return encoding.GetString(ms.ToArray());
            }
            catch (Exception)
            {
                // Bad Base64, a wrong key length and bad padding all give null, so callers must
                // check for null.
                return null;
            }
        }

        public static string Encrypt(string stringToEncrypt, string SEncryptionKey)
        {
            try
            {
                key = System.Text.Encoding.UTF8.GetBytes(SEncryptionKey);
                var des = new DESCryptoServiceProvider();
                var inputByteArray = Encoding.UTF8.GetBytes(stringToEncrypt);
                var ms = new MemoryStream();
                // DES uses 8-byte blocks with PKCS7 padding by default, so 5 input bytes become 8
                // cipher bytes (12 Base64 characters), and 8 input bytes become 16 (24
                // characters).
                var cs = new CryptoStream(ms, des.CreateEncryptor(key, IV), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
                return Convert.ToBase64String(ms.ToArray());
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        private static string EncryptQueryString(string inputText, string key, string salt)
        {
            Byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(inputText);

            using (var Crypt = new RijndaelManaged())
            {
                // PasswordDeriveBytes hands out successive bytes, so the first GetBytes(32) is the
                // key and the next GetBytes(16) is the IV; both directions must ask in this order
                // to get matching values.
                var pdb = new PasswordDeriveBytes(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(salt));
                using (ICryptoTransform ct = Crypt.CreateEncryptor(pdb.GetBytes(32), pdb.GetBytes(16)))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write))
                        {
                            cs.Write(toEncryptArray, 0, toEncryptArray.Length);
                            cs.FlushFinalBlock();
                            // Base64 can hold '+', '/' and '=', and UrlEncode escapes them so the
                            // value survives in a query string.
                            return System.Web.HttpUtility.UrlEncode(Convert.ToBase64String(ms.ToArray()));
                        }
                    }
                }
            }
        }

        private static string DecryptQueryString(string inputText, string key, string salt)
        {
            // The input must already be plain Base64, so a URL-encoded value has to be decoded
            // before this call.
            byte[] buffer = Convert.FromBase64String(inputText);

            var pdb = new PasswordDeriveBytes(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(salt));
            using (var Crypt = new RijndaelManaged())
            {
                using (ICryptoTransform ct = Crypt.CreateDecryptor(pdb.GetBytes(32), pdb.GetBytes(16)))
                {
                    using (MemoryStream ms = new MemoryStream(buffer))
                    {
                        using (CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Read))
                        {
                            // Plaintext is never longer than its ciphertext, so a buffer the size
                            // of the input is large enough.
                            byte[] bytes = new byte[buffer.Length];
                            int read = cs.Read(bytes, 0, bytes.Length);
                            return Encoding.UTF8.GetString(bytes);
                        }
                    }
                }
            }
        }
    }
}
