using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace JALREVIKDataEncode
{
    /// <summary>
    /// Encoder of the licence "Validate" values (user state, delegates, vertical assignments).
    /// The suite's own key is not held here: Encrypt gives a one-way digest and Decrypt reads
    /// nothing back, so every value checked through it counts as not validated.
    /// </summary>
    [ComVisible(true)]
    [ProgId("JALREVIKDataEncode.Encode")]
    public class EncodeClass
    {
        public string Encrypt(ref string pszValue)
        {
            using (SHA256 oSha = SHA256.Create())
                return Convert.ToBase64String(oSha.ComputeHash(Encoding.UTF8.GetBytes(pszValue ?? string.Empty)));
        }

        public string Decrypt(ref string pszValue)
        {
            return string.Empty;
        }
    }
}
