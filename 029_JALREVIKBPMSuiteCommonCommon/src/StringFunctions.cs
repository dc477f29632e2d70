using System;
using System.Text;

namespace JALREVIK.BPMSuite.Common.Common
{
    /// <summary>
    /// Funciones de cadenas
    /// </summary>
    public static class StringFunctions
    {
        /// <summary>
        /// The text cut to at most the given length; null stays null.
        /// </summary>
        public static string Truncate(string pszValue, int piMaxLength)
        {
            if (pszValue == null || pszValue.Length <= piMaxLength) return pszValue;
            return pszValue.Substring(0, piMaxLength);
        }

        /// <summary>
        /// The bytes as Base64 text, e.g. {1,2,3} gives "AQID".
        /// </summary>
        public static string ConvertByteToBase64String(byte[] pbyValue)
        {
            return Convert.ToBase64String(pbyValue);
        }

        /// <summary>
        /// The text held in Base64 (the suite keeps its texts in UTF-16).
        /// </summary>
        public static string ConvertBase64StringToString(string pszBase64)
        {
            return Encoding.Unicode.GetString(Convert.FromBase64String(pszBase64));
        }
    }
}
