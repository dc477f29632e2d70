using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace JalrevikSDE
{
    /// <summary>
    /// The suite's text encoder ("JalrevikSDE.Encoder"), late-bound by 071 RapperEncode: it
    /// encrypts the DigitalGate parameter block under the session GUID and the login cookie's
    /// password under the user name. AES with a key taken from the key text; the result is Base64
    /// of a random IV followed by the cipher text.
    /// </summary>
    [ComVisible(true)]
    [ProgId("JalrevikSDE.Encoder")]
    public class Encoder
    {
        public string Encrypt(string pszText, string pszKey)
        {
            using (Aes oAes = Create(pszKey))
            using (MemoryStream oStream = new MemoryStream())
            {
                oStream.Write(oAes.IV, 0, oAes.IV.Length);
                using (CryptoStream oCrypto = new CryptoStream(oStream, oAes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] aText = Encoding.UTF8.GetBytes(pszText ?? string.Empty);
                    oCrypto.Write(aText, 0, aText.Length);
                }
                return Convert.ToBase64String(oStream.ToArray());
            }
        }

        /// <summary>Text encrypted under another key, or altered, does not come back (mostly a CryptographicException).</summary>
        public string Decrypt(string pszText, string pszKey)
        {
            byte[] aData = Convert.FromBase64String(pszText);
            using (Aes oAes = Create(pszKey))
            {
                byte[] aIV = new byte[oAes.BlockSize / 8];
                Array.Copy(aData, aIV, aIV.Length);
                oAes.IV = aIV;
                using (ICryptoTransform oDecryptor = oAes.CreateDecryptor())
                {
                    byte[] aText = oDecryptor.TransformFinalBlock(aData, aIV.Length, aData.Length - aIV.Length);
                    return Encoding.UTF8.GetString(aText);
                }
            }
        }

        private static Aes Create(string pszKey)
        {
            Aes oAes = Aes.Create();
            using (SHA256 oSha = SHA256.Create())
            {
                oAes.Key = oSha.ComputeHash(Encoding.UTF8.GetBytes(pszKey ?? string.Empty));
            }
            return oAes;
        }
    }
}
