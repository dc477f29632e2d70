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
        // The RSA key pair (made for this build) that encrypts the connection strings' pass phrase (appSetting CnnKeyEncripted).
        private const string m_KeyRSA = "<RSAKeyValue><Modulus>qYWeCY23CuLxtwMWt4oWu4WatyFFrbiysT7ZlYXvZ1G3h4wYLuhxsXlxrmytxsf/65UTcHrvoEAjyonUXP3TTzULT8h+G0eB/Kb5ct2hHzkfgoc2Afgxnua2/R+3wzNPa0wA2gzFg3RPi1E1LQBBqObOaGy/kCZVdG4kkHjSyffao8xij/QI6xw2fkM3M51lP9D2ySz23wQFsLZI48NkJvFvtd/Z3InU0nlYcsaVlBTeD+OEfgzINYtyRAKwUhh4Mo8VgJfvnUwfJcbOe48KpRJvRFUCLZ0IJ9vpPV48D/EOFzbxh8hC9nO/HJDb/vcMG7ZksPpDJxA0qmd8NF4yPw==</Modulus><Exponent>AQAB</Exponent><P>ydp5ywtCkkNNdJEhqvR33O/45LzLSLFkBeUMmMQmpOeJ/hgdGSiVkL4SwsATOkd/RK5Vu5kl1qV0QB8hvl0c9AfHKv0Hd4G9uEExEZ8EYoTsA8ZiG83KTXuboZmPchg/5WaqxXB3fBRuRv2moEDQHt1EPnu5BExQDJzPGYbmlFE=</P><Q>1v7mIdp3SEyFT4ay53PgTKkHZ/8WkPa7WHS5BDCtIHws80dYA6Np+g7TsUc0JetCeYL45ucZzT2qi1zr0E91zJk1+OdJsj44X3gcOXi8qltpwKnl2BHnezJJK9LmpjsCQirX5jBjquVe0Sw9m6/NLqla0GhINFq5jIUACH6SiY8=</Q><DP>VJxGtyymIAckHXuEYFOPNsZETyUwFO1+ntXvHM4D4NXJSwAymkwfvYde99FpfeFgYJqvBy7f5ISAISyriU8ghs4H12YuzhJNQ0HYXqmIPf+3qrFqiHsPlMD+cJOcxFeT2QXbCV3mR9WMkCdcxAnG81kOdR6JZFrUpyTHzsx0NLE=</DP><DQ>LyXPCfWC2xQM2BfN+/vpYGZg/WlvZXL2Oru+JzEVhl407VTj9EhN4UyHGAVpZjdlaIhUVS6w9dVkJRPHkvMZ/jhLIb525uPGMQmCBwh3N1S8qEeZ4/xpKxcn/LhPZHzkTeZfWleaQ8vxMyXkjNPMx0LUa4ey7ehHcI1qKHK5Z/k=</DQ><InverseQ>BGHuSL+wA84kKzt3CewWUUhE0Yoz3LLQ6TQyhDcmUeFggjXWClefBs2LgdXonNLqxM2uFAhRTlsnNRoSDbYuXKLLvIDdqq9gBUndgIQv+oD7gmZ9CwGy5e0c3/v1tDUL+zLgRS+Wf698J+qsRFWa3bzQUulD4hyr4s/7M02r2JU=</InverseQ><D>eh+9W2qRfDFEKzD5c53yhINakyVQGjed29zISVSkxIz1J5xAa8Ke7VjtEdhPVI4OizvpNjYKXSr33dhvedKOIVi4XnC0kJhyR35O5HZPtbukPJeFy+Nuc+gH2dC4xNI5G7Y0QuHChNIM3/PP2CyAINqtxkLZulIza95RTxcL290bgv2hwtGJRdBirvJ0m8+ziph2eX8se7g76YEWi9pqSIDiNQVOURUfAGbzUZHh9cw5gFNHf10DFrIZcKHi7GipdyBpq8i8kJiCXp4njoX+lHXKp1sEfBPGtenUSyqBXFOv1JCrbxJQADJawSalY9E5YBTghfq/mr2n3L7M8U2s4Q==</D></RSAKeyValue>";
        #endregion

        #region Metodos Publicos
        /// <summary>
        /// Gets the decrypted connection string based on the connection Key.
        /// </summary>
        /// <param name="pszCnnStringKey">The connection key.</param>
        /// <returns>Connection string.</returns>
        public static string GetDecryptedCnnStringByCnnKey(string pszCnnStringKey)
        {
             // Every method here builds its own Engine from the embedded key pair, so no state
             // survives between calls. The catch only rethrows, so exceptions reach the caller
             // unchanged.
             try
            {
            //Create our Engine object to encrypt strings
            Engine engine = new Engine(m_KeyRSA);
            string l_strDecrypted = string.Empty;
            string l_CnnKeyencrypted;
            string cnnString;

            var xmlmeta = new XmlDocument();
            // Salt, hash name, iteration count, IV and key size must be identical in every method
            // of this class. Text encrypted with one set cannot be decrypted with another.
            string saltValue = "s@1tValue";
            string hash = "SHA1";

            int iterations = 2;

            // The IV is 16 ASCII characters, which gives the 16 bytes a 128-bit Rijndael block
            // needs. A keysize of 256 yields a 32-byte key.
            string vector = "@1B2c3D4e5F6g7H8";
            int keysize = 256;

            // The loop does not stop at a match. When no name matches, the method returns an empty
            // string instead of throwing.
            foreach (ConnectionStringSettings connectionStrings in ConfigurationManager.ConnectionStrings)
            {
                if (pszCnnStringKey == connectionStrings.Name)
                {
                    // The AppSettings indexer returns null for an absent key rather than throwing,
                    // and DecryptKey turns null into an empty pass phrase.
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
                    // The pass phrase recovered through RSA must equal the one given to
                    // EncryptString when this value was written, or the Rijndael decryption
                    // throws.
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

            // Only the pass phrase is checked here. A null or non-Base64 cipher text fails inside
            // DecryptCnnStr.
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

            // Unlike EncryptCnnStringByPathConfigFile, this method never creates Key.bin. It
            // throws when Key.bin is absent from the current directory, before anything is
            // changed.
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
                // The comparison is ordinal and case-sensitive. If no name matches, the config is
                // left untouched and an empty string is returned.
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
                            // The old entry is removed first so the Add below can reuse the same
                            // name without a duplicate-key error.
                            config.ConnectionStrings.ConnectionStrings.Remove(pszCnnStringId);                            
                        }
                        catch (Exception) 
                        {
                            throw;
                        }


                        //Agrego nuevamente los datos.
                        config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(pszCnnStringId, l_encryptedString, strname));
                        // Saving writes the executable's own .config file. RefreshSection drops
                        // the cached section so later reads of
                        // ConfigurationManager.ConnectionStrings see the encrypted value.
                        config.Save(ConfigurationSaveMode.Modified, true);
                        ConfigurationManager.RefreshSection("connectionStrings");

                        // Key.bin is overwritten with the Rijndael cipher text, not with the
                        // RSA-encrypted pass phrase.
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

            // A path made only of spaces is rejected. The pass phrase is checked for emptiness but
            // is not trimmed.
            if (string.IsNullOrEmpty(pszPathConfigFile.Trim()) || string.IsNullOrEmpty(pPassPhrase))
                throw new Exception("El archivo de configuración, el Id de Cadena de Conexión y la password de encriptación, son valores requeridos.");
            
            xDoc.Load(pszPathConfigFile);
            
            // Only the first add element under any connectionStrings node is used. Attributes[1]
            // is its second attribute in document order, expected to hold the connection string
            // after name.
            if (xDoc.SelectSingleNode("//connectionStrings/add") != null)
                l_decryptedCnnString = xDoc.SelectSingleNode("//connectionStrings/add").Attributes[1].Value;
            
            //Valido existencia del archivo key.bin
            var pszXmlKeyFilePath = Path.Combine(Path.GetDirectoryName(pszPathConfigFile), "Key.bin");
            
            // A new Key.bin gets an EncriptKey root with an empty CDATA section, so the FirstChild
            // lookup below finds a node to fill.
            if (!File.Exists(pszXmlKeyFilePath))
                File.WriteAllLines(pszXmlKeyFilePath, new string[] { "<EncriptKey><![CDATA[]]></EncriptKey>" });


            //Encrypting connection string with Rijndael algorithm
            l_encryptedCnnString = engine.EncryptString(l_decryptedCnnString, pPassPhrase, saltValue, hash, iterations, vector, keysize);

            //Encrypting connection key using RSA algorithm
            l_encryptedCnnKey = engine.EncryptKey(pPassPhrase);

            //Escribo en el archivo de configuración.
            xDoc.SelectSingleNode("//connectionStrings/add").Attributes[1].Value = l_encryptedCnnString;
            // The config file is saved before Key.bin is written. If the Key.bin step throws, the
            // config already holds the new cipher text.
            xDoc.Save(pszPathConfigFile);
                    
            //Escribo en key.bin
            xDoc.Load(pszXmlKeyFilePath);
            // The XPath selects the root element. Its first child is expected to be the CDATA
            // section, whose text is replaced whole.
            xDoc.SelectSingleNode("EncriptKey").FirstChild.InnerText = l_encryptedCnnKey;
            xDoc.Save(pszXmlKeyFilePath);
            
            // The RSA-encrypted pass phrase is stored only in Key.bin and is not returned.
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
            // Nothing is written to disk here. The RSA-encrypted pass phrase comes back through
            // pKeyEncripted.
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

            // A blank path, pass phrase or connection string is refused before any encryption
            // takes place.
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
            // This uses RSA only, not Rijndael, so the UTF-8 input is limited to the RSA modulus
            // size minus 11 bytes.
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

        /// <summary>
        /// This is the inverse of EncryptString. Null or empty input returns an empty string, and
        /// the result is trimmed.
        /// </summary>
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
