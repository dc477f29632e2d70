/*
 * Instance wrapper that passes its arguments unchanged to the static
 * CnnStringProvider.EncryptCnnString, for callers that need an object rather than a static class.
 */
namespace Jalrevik.Forms.Utils.Encrypter
{
    public class CnnStringProviderNotStatic
    {
        /// <summary>
        /// Returns the passphrase-encrypted connection string and sets pKeyEncripted to the
        /// RSA-encrypted passphrase; the config path is only checked for being non-blank.
        /// </summary>
        public string EncryptCnnString (string pszDecryptedCnnString, string pPassPhrase, string pszPathConfigFile, out string pKeyEncripted) 
        {
            return CnnStringProvider.EncryptCnnString(pszDecryptedCnnString, pPassPhrase, pszPathConfigFile, out pKeyEncripted);
        }
    }
}
