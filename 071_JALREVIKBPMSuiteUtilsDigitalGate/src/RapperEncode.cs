/*
 * Wraps the encoder's Decrypt and Encrypt operations; each call creates a new component instance
 * and returns its string result.
 */
using JALREVIK.BPMSuite.Utils.Reflection;

namespace JALREVIK.BPMSuite.Utils.DigitalGate
{
    /// <summary>
    /// Delegates to the "JalrevikSDE.Encoder" COM component; the GUID is passed as its key.
    /// </summary>
    public static class RapperEncode
    {
        public static string Decrypt(string pszStringToDecrypt, string pszGuid)
        {
            try
            {
                ComApplication p_oEncoder = new ComApplication("JalrevikSDE.Encoder");

                return p_oEncoder.InvokeString("Decrypt", new object[] { pszStringToDecrypt, pszGuid });
            }
            catch
            {
                // Rethrows the original exception unchanged, so callers such as QueryStringHelper
                // see the component's own failure.
                throw;
            }
            finally
            {

            }
        }

        public static string Encrypt(string pszStringToEncrypt, string pszGuid)
        {
            try
            {
                ComApplication p_oEncoder = new ComApplication("JalrevikSDE.Encoder");

                // Arguments go in the same order as for Decrypt: the text first, then the key.
                return p_oEncoder.InvokeString("Encrypt", new object[] { pszStringToEncrypt, pszGuid });
            }
            catch
            {
                throw;
            }
            finally
            {

            }
        }
    }
}
