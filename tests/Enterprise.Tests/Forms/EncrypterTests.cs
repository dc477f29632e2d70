using System;
using System.Security.Cryptography;
using Jalrevik.Forms.Utils.Encrypter;
using Xunit;

namespace Enterprise.Tests.Forms
{
    /// <summary>
    /// 088: a connection string is kept encrypted with a pass phrase (Rijndael), and the pass phrase
    /// with the product's RSA key (appSetting CnnKeyEncripted); the back end reads
    /// DefaultConnectionString through them (App.config).
    /// </summary>
    public class EncrypterTests
    {
        private const string CnnString = "Data Source=127.0.0.1;Initial Catalog=JalrevikForms;User ID=sa;Password=sa;";

        [Fact]
        public void TheConfiguredConnectionStringIsReadDecrypted()
        {
            // Both reads run under the test configuration. A key with no configured entry gives an
            // empty string, not an exception.
            string[] read = ConfiguredDomain.Call(_ => new[]
            {
                CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"),
                CnnStringProvider.GetDecryptedCnnStringByCnnKey("OtherConnectionString")
            }, 0);

            Assert.Equal(CnnString, read[0]);
            Assert.Equal(string.Empty, read[1]);
        }

        [Fact]
        public void AnEncryptedConnectionStringComesBackWithItsKey()
        {
            string key;
            // The out key is the pass phrase encrypted with the product's RSA key; DecryptString
            // turns it back into the pass phrase.
            string encrypted = CnnStringProvider.EncryptCnnString(CnnString, "clave-1234", "/tmp/Web.config", out key);

            Assert.NotEqual(CnnString, encrypted);
            Assert.Equal("clave-1234", CnnStringProvider.DecryptString(key));
            Assert.Equal(CnnString, CnnStringProvider.GetDecryptedCnnString(encrypted, CnnStringProvider.DecryptString(key)));
        }

        [Fact]
        public void AnotherPassPhraseDoesNotGiveTheConnectionString()
        {
            string key;
            string encrypted = CnnStringProvider.EncryptCnnString(CnnString, "clave-1234", "/tmp/Web.config", out key);

            string decrypted = null;
            // With a wrong Rijndael key, decryption may throw on padding or may return other text.
            // Either outcome passes.
            Exception ex = Record.Exception(() => decrypted = CnnStringProvider.GetDecryptedCnnString(encrypted, "otra-clave"));

            Assert.True(ex != null || decrypted != CnnString);
        }

        /// <summary>
        /// A blank path (" ") counts as missing, like the empty pass phrase and the empty string.
        /// All three give the same message.
        /// </summary>
        [Theory]
        [InlineData(" ", "clave-1234", CnnString)]
        [InlineData("/tmp/Web.config", "", CnnString)]
        [InlineData("/tmp/Web.config", "clave-1234", "")]
        public void EncryptingNeedsTheConfigPathThePassPhraseAndTheString(string path, string passPhrase, string cnnString)
        {
            string key;
            Exception ex = Assert.Throws<Exception>(() => CnnStringProvider.EncryptCnnString(cnnString, passPhrase, path, out key));

            Assert.Equal("El path del archivo de configuración, el Id de Cadena de Conexión y la clave de encriptación, son valores requeridos.", ex.Message);
        }

        [Fact]
        public void DecryptingNeedsThePassPhrase()
        {
            Exception ex = Assert.Throws<Exception>(() => CnnStringProvider.GetDecryptedCnnString("abc", ""));

            Assert.Equal("La clave de encriptación es un valor requerido.", ex.Message);
        }

        [Fact]
        public void AKeyEncryptedWithAnotherRsaKeyDoesNotGiveThePassPhrase()
        {
            string key;
            // This is a freshly made 2048-bit pair, not the product's key, so the product key
            // cannot undo the encryption.
            using (RSACryptoServiceProvider other = new RSACryptoServiceProvider(2048))
                key = new Engine(other.ToXmlString(true)).EncryptKey("clave-1234");

            string passPhrase = null;
            Exception ex = Record.Exception(() => passPhrase = CnnStringProvider.DecryptString(key));

            Assert.True(ex is CryptographicException || passPhrase != "clave-1234");
        }
    }
}
