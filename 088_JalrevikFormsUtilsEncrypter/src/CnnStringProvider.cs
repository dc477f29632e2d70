using System;
using System.Configuration;
using System.IO;
using System.Security.Permissions;
using System.Xml;
 
namespace Jalrevik.Forms.Utils.Encrypter
{
    /// <summary>
    /// Provides a security way to manage the connection string used to access the database.              
    /// </summary>  
    public static class CnnStringProvider
    {
        #region Miembros
        private const string m_KeyRSA = "<RSAKeyValue><Modulus>RSA_MODULUS_PLACEHOLDER</Modulus><Exponent>RSA_EXPONENT_PLACEHOLDER</Exponent><P>RSA_P_PLACEHOLDER</P><Q>RSA_Q_PLACEHOLDER</Q><DP>RSA_DP_PLACEHOLDER</DP><DQ>RSA_DQ_PLACEHOLDER</DQ><InverseQ>RSA_INVERSEQ_PLACEHOLDER</InverseQ><D>RSA_D_PLACEHOLDER</D></RSAKeyValue>";
        #endregion

        #region Metodos Publicos
        /// <summary>
        /// Gets the decrypted connection string based on the connection Key.
        /// </summary>
        /// <param name="pszCnnStringKey">The connection key.</param>
        /// <returns>Connection string.</returns>
        public static string GetDecryptedCnnStringByCnnKey(string pszCnnStringKey)
        {
             try
            {
            //Create our Engine object to encrypt strings
            Engine engine = new Engine(m_KeyRSA);
            string l_strDecrypted = string.Empty;
            string l_CnnKeyencrypted;
            string cnnString;

            var xmlmeta = new XmlDocument();
            string saltValue = "s@1tValue";
            string hash = "SHA1";

            int iterations = 2;

            string vector = "@1B2c3D4e5F6g7H8";
            int keysize = 256;

            foreach (ConnectionStringSettings connectionStrings in ConfigurationManager.ConnectionStrings)
            {
                if (pszCnnStringKey == connectionStrings.Name)
                {
                    try
                    {
                        //Get the encrypted connection key from config file
                        l_CnnKeyencrypted = ConfigurationManager.AppSettings["CnnKeyEncripted"];
                    }
                    catch
                    {
                        throw new System.Exception("No se encuentra el nodo 'CnnKeyEncripted' en el archivo de configuración.");
                    }
                    //Decrypting connection key using RSA algorithm
                    string ConnectionKey = engine.DecryptKey(l_CnnKeyencrypted);

                    //Decrypting connection string with Rijndael algorithm
                    cnnString = connectionStrings.ConnectionString;
                    l_strDecrypted = engine.DecryptCnnStr(cnnString, ConnectionKey, saltValue, hash, iterations, vector, keysize);
                }
            }

            return l_strDecrypted;

            }
            catch (Exception)
            {
            throw;
            }
        }

        /// <summary>
        /// Gets the decrypted cnn string.
        /// </summary>
        /// <param name="pszEncryptedCnnString">The psz encrypted CNN string.</param>
        /// <param name="pPassPhrase">The p pass phrase.</param>
        /// <returns></returns>
        public static string GetDecryptedCnnString(string pszEncryptedCnnString, string pPassPhrase)
        {
            try
            {
            //Create our Engine object to encrypt strings
            Engine engine = new Engine(m_KeyRSA);
            string l_strDecrypted = string.Empty, l_CnnKeyencrypted= string.Empty;
            var xmlmeta = new XmlDocument();
            string saltValue = "s@1tValue";
            string hash = "SHA1";

            int iterations = 2;

            string vector = "@1B2c3D4e5F6g7H8";
            int keysize = 256;

            if (string.IsNullOrEmpty(pPassPhrase))
                throw new Exception("La clave de encriptación es un valor requerido.");

            //Decrypting connection string with Rijndael algorithm
            l_strDecrypted = engine.DecryptCnnStr(pszEncryptedCnnString, pPassPhrase, saltValue, hash, iterations, vector, keysize);
            
            return l_strDecrypted;
            }
            catch (Exception)
            {
            throw;
            }
        }

        /// <summary>
        /// Encrypts the connection string of the app.config with the given id, stores the
        /// encrypted result inside the app.config and writes it to the Key.bin file of the
        /// current directory. The Key.bin file must exist.
        /// </summary>
        /// <param name="pszCnnStringId">The CNN string id.</param>
        /// <param name="pPassPhrase">The p pass phrase.</param>
        public static string EncryptCnnStringByConfigFile(string pszCnnStringId, string pPassPhrase) 
        {

            try
            {
            //Create our Engine object to encrypt strings
            Engine engine = new Engine(m_KeyRSA);
            string l_encryptedString = string.Empty;
            var xmlmeta = new XmlDocument();
            string saltValue = "s@1tValue";
            string hash = "SHA1";

            int iterations = 2;

            string vector = "@1B2c3D4e5F6g7H8";
            int keysize = 256;

            //There maybe more than one connection string
            foreach (ConnectionStringSettings connectionStrings in ConfigurationManager.ConnectionStrings)
            {
                if (pszCnnStringId == connectionStrings.Name)
                {
                    //Get the provider name from connection string
                    var strname = connectionStrings.ProviderName;

                    //Check if Key.bin file exists.
                    if (!File.Exists(Path.Combine(Environment.CurrentDirectory, "Key.bin")))
                        throw new Exception("El archivo Key.bin no se encuentra.");
                    else
                    {
                        //Encrypting connection string with Rijndael algorithm
                        l_encryptedString = engine.EncryptString(connectionStrings.ConnectionString,pPassPhrase, saltValue, hash, iterations, vector, keysize);

                        //Encrypting connection key using RSA algorithm
                        engine.EncryptKey(pPassPhrase);
                        
                        //Escribo en el archivo de configuración.
                        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                        //Elimino la cadena de conexion existente.
                        try
                        {
                            config.ConnectionStrings.ConnectionStrings.Remove(pszCnnStringId);                            
                        }
                        catch (Exception) 
                        {
                            throw;
                        }


                        //Agrego nuevamente los datos.
                        config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(pszCnnStringId, l_encryptedString, strname));
                        config.Save(ConfigurationSaveMode.Modified, true);
                        ConfigurationManager.RefreshSection("connectionStrings");

                        File.WriteAllLines(Path.Combine(Environment.CurrentDirectory, "Key.bin"), new string[] { l_encryptedString });
                    }//else
                }//if

            }//foreach

            return l_encryptedString;

            }
            catch (Exception)
            {
                throw;
            }

        }


        /// <summary>
        /// Encrypts the CNN string by path config file.
        /// </summary>
        /// <param name="pszPathConfigFile">The PSZ path config file.</param>
        /// <param name="pPassPhrase">The p pass phrase.</param>
        public static string EncryptCnnStringByPathConfigFile(string pszPathConfigFile, string pPassPhrase)
        {
            try
            {
            //Create our Engine object to encrypt strings
            var engine = new Engine(m_KeyRSA);
            
            //Connection key.
            string l_encryptedCnnString = string.Empty, l_encryptedCnnKey = string.Empty, l_decryptedCnnString = string.Empty;
            string saltValue = "s@1tValue";
            string hash = "SHA1";
            int iterations = 2;
            string vector = "@1B2c3D4e5F6g7H8";
            int keysize = 256;
            
            var xDoc = new XmlDocument();

            if (string.IsNullOrEmpty(pszPathConfigFile.Trim()) || string.IsNullOrEmpty(pPassPhrase))
                throw new Exception("El archivo de configuración, el Id de Cadena de Conexión y la password de encriptación, son valores requeridos.");
            
            xDoc.Load(pszPathConfigFile);
            
            if (xDoc.SelectSingleNode("//connectionStrings/add") != null)
                l_decryptedCnnString = xDoc.SelectSingleNode("//connectionStrings/add").Attributes[1].Value;
            
            //Valido existencia del archivo key.bin
            var pszXmlKeyFilePath = Path.Combine(Path.GetDirectoryName(pszPathConfigFile), "Key.bin");
            
            if (!File.Exists(pszXmlKeyFilePath))
                File.WriteAllLines(pszXmlKeyFilePath, new string[] { "<EncriptKey><![CDATA[]]></EncriptKey>" });


            //Encrypting connection string with Rijndael algorithm
            l_encryptedCnnString = engine.EncryptString(l_decryptedCnnString, pPassPhrase, saltValue, hash, iterations, vector, keysize);

            //Encrypting connection key using RSA algorithm
            l_encryptedCnnKey = engine.EncryptKey(pPassPhrase);

            //Escribo en el archivo de configuración.
            xDoc.SelectSingleNode("//connectionStrings/add").Attributes[1].Value = l_encryptedCnnString;
            xDoc.Save(pszPathConfigFile);
                    
            //Escribo en key.bin
            xDoc.Load(pszXmlKeyFilePath);
            xDoc.SelectSingleNode("EncriptKey").FirstChild.InnerText = l_encryptedCnnKey;
            xDoc.Save(pszXmlKeyFilePath);
            
            return l_encryptedCnnString;
            }
            catch (Exception)
            {
                throw ;
            }
        }
        
        /// <summary>
        /// Encrypts the CNN string.
        /// </summary>
        /// <param name="pszDecryptedCnnString">The PSZ CNN string.</param>
        /// <param name="pPassPhrase">The p pass phrase.</param>
        /// <returns></returns>
        public static string EncryptCnnString(string pszDecryptedCnnString, string pPassPhrase, string pszPathConfigFile, out string pKeyEncripted)
        {
            try
            {
            //Create our Engine object to encrypt strings
            var engine = new Engine(m_KeyRSA);

            string l_encryptedCnnString = string.Empty;
            var xDoc = new XmlDocument();
            string saltValue = "s@1tValue";
            string hash = "SHA1";

            int iterations = 2;

            string vector = "@1B2c3D4e5F6g7H8";
            int keysize = 256;

            if (string.IsNullOrEmpty(pszPathConfigFile.Trim()) || string.IsNullOrEmpty(pPassPhrase) || string.IsNullOrEmpty(pszDecryptedCnnString))
                throw new Exception("El path del archivo de configuración, el Id de Cadena de Conexión y la clave de encriptación, son valores requeridos.");
            

            //Encrypting connection string with Rijndael algorithm
            l_encryptedCnnString = engine.EncryptString(pszDecryptedCnnString, pPassPhrase, saltValue, hash, iterations, vector, keysize);

            //Encrypting connection key using RSA algorithm
            pKeyEncripted = engine.EncryptKey(pPassPhrase);

            return l_encryptedCnnString;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Encripta el string recibido
        /// </summary>
        /// <param name="pString">string a encriptar</param>
        public static string EncryptString(string pString)
        {
            try
            {
                //Create our Engine object to encrypt strings
                var engine = new Engine(m_KeyRSA);

                string l_encryptedString = string.Empty;

                l_encryptedString = engine.EncryptKey(pString);
                return l_encryptedString;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static string DecryptString(string pStringEncripted)
        {
            try
            {
                //Create our Engine object to encrypt strings
                var engine = new Engine(m_KeyRSA);

                string l_DecryptedString = string.Empty;

                l_DecryptedString = engine.DecryptKey(pStringEncripted);
                return l_DecryptedString;

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

    }
}
