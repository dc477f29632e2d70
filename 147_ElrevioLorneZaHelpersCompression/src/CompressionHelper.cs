using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Elrevio.LorneZa.Helpers.Compression
{
    /// <summary>
    /// Text sent compressed to the designer service (015 SyncBPMNProcess: the process and diagram
    /// definitions): UTF-8 bytes, deflated, as base64.
    /// </summary>
    public static class CompressionHelper
    {
        public static string Compress(string pszText)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(pszText ?? string.Empty);
            using (MemoryStream output = new MemoryStream())
            {
                using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress))
                    deflate.Write(bytes, 0, bytes.Length);
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}
