using System;
using System.Security.Cryptography;
using Jalrevik.Forms.Utils.Encrypter;
using Xunit;

namespace Enterprise.Tests.Forms
{
    /// <summary>
    /// 088: a connection string is encrypted with a pass phrase (Rijndael) and the pass phrase with
    /// the RSA key; both are read back only with the same secrets.
    /// </summary>
    public class EncrypterTests
    {
        private const string Salt = "s@1tValue";
        private const string Hash = "SHA1";
        private const string Vector = "@1B2c3D4e5F6g7H8";
        private const string CnnString = "Data Source=127.0.0.1;Initial Catalog=JalrevikForms;User ID=sa;Password=sa;";

        private static Engine NewEngine()
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
                return new Engine(rsa.ToXmlString(true));
        }

        [Fact]
        public void ConnectionStringAndItsKeyComeBackAsTheyWere()
        {
            Engine engine = NewEngine();

            string encrypted = engine.EncryptString(CnnString, "clave-1234", Salt, Hash, 2, Vector, 256);
            string key = engine.EncryptKey("clave-1234");

            Assert.NotEqual(CnnString, encrypted);
            Assert.Equal("clave-1234", engine.DecryptKey(key));
            Assert.Equal(CnnString, engine.DecryptCnnStr(encrypted, engine.DecryptKey(key), Salt, Hash, 2, Vector, 256));
        }

        [Fact]
        public void AnotherPassPhraseDoesNotGiveTheConnectionString()
        {
            Engine engine = NewEngine();
            string encrypted = engine.EncryptString(CnnString, "clave-1234", Salt, Hash, 2, Vector, 256);

            string decrypted = null;
            Exception ex = Record.Exception(() => decrypted = engine.DecryptCnnStr(encrypted, "otra-clave", Salt, Hash, 2, Vector, 256));

            Assert.True(ex != null || decrypted != CnnString);
        }

        [Fact]
        public void AKeyEncryptedWithAnotherRsaKeyIsRefused()
        {
            string key = NewEngine().EncryptKey("clave-1234");

            Assert.ThrowsAny<CryptographicException>(() => NewEngine().DecryptKey(key));
        }
    }
}
