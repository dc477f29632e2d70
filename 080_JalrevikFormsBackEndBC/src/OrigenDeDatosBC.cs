/*
 * Stores and loads data-source records through OrigenDeDatosDAC, encrypting passwords with
 * CnnStringProvider on the way in and decrypting long ones on the way out. Insert encrypts inline,
 * while InsertBatch, Update and UpdateBatch go through WithEncryptedPasswords. In each case the
 * caller's objects hold encrypted passwords only while the DAC call runs and get their plain text
 * back afterwards. GetByParam maps each returned row into a new OrigenDeDatosBE by hand.
 */
using System.Collections.Generic;
using System.Data;
using Elrevio.Framework.Bases.BackEnd;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.DAC;
using Jalrevik.Forms.Utils.Encrypter;

namespace Jalrevik.Forms.BackEnd.BC
{
    public class OrigenDeDatosBC : BusinessComponent
    {
        public static void Insert(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            // A null source is ignored and nothing is inserted.
            if (pOrigenDeDatosBE != null)
            {
                string clearPassword = null;
                // A null password is stored as null; any non-null value, even an empty string, is
                // encrypted.
                if (pOrigenDeDatosBE.Password != null)
                {
                    clearPassword = pOrigenDeDatosBE.Password;
                    pOrigenDeDatosBE.Password = CnnStringProvider.EncryptString(pOrigenDeDatosBE.Password);
                }

                // If the insert throws, the restore step below is never reached and the object
                // keeps the encrypted password.
                OrigenDeDatosDAC.Insert(pOrigenDeDatosBE);

                if (clearPassword != null)
                {
                    pOrigenDeDatosBE.Password = clearPassword;
                }
            }
        }


        public static void InsertBatch(OrigenDeDatosList pOrigenDeDatosList)
        {
            WithEncryptedPasswords(pOrigenDeDatosList, () => OrigenDeDatosDAC.InsertBatch(pOrigenDeDatosList));
        }


        /// <summary>
        /// Runs a save with the passwords of the sources given encrypted, then puts the plain
        /// text back on the caller's objects, as Insert does for one source.
        /// </summary>
        private static void WithEncryptedPasswords(IEnumerable<OrigenDeDatosBE> pOrigenesDeDatos, System.Action save)
        {
            // Each entry pairs an object with its plain password so the restore loop can put it
            // back on that same instance; null items and null passwords are skipped.
            var clearPasswords = new List<KeyValuePair<OrigenDeDatosBE, string>>();
            if (pOrigenesDeDatos != null)
            {
                foreach (OrigenDeDatosBE item in pOrigenesDeDatos)
                {
                    if (item != null && item.Password != null)
                    {
                        clearPasswords.Add(new KeyValuePair<OrigenDeDatosBE, string>(item, item.Password));
                        item.Password = CnnStringProvider.EncryptString(item.Password);
                    }
                }
            }

            // The save runs after every password is encrypted and before any is restored, so the
            // DAC sees only encrypted values. If it throws, no password is restored.
            save();

            foreach (var entry in clearPasswords)
            {
                entry.Key.Password = entry.Value;
            }
        }


        public static void Update(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            // The single source is wrapped in an array so it can use the same helper as the batch
            // methods.
            WithEncryptedPasswords(new[] { pOrigenDeDatosBE }, () => OrigenDeDatosDAC.Update(pOrigenDeDatosBE));
        }


        public static void UpdateBatch(OrigenDeDatosList pOrigenDeDatosList)
        {
            WithEncryptedPasswords(pOrigenDeDatosList, () => OrigenDeDatosDAC.UpdateBatch(pOrigenDeDatosList));
        }


        public static void Delete(int pIdOrigenDeDatos)
        {
            OrigenDeDatosDAC.Delete(pIdOrigenDeDatos);
        }


        public static DataSet GetAll()
        {
            return OrigenDeDatosDAC.GetAll();
        }


        public static OrigenDeDatosList GetByParam(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            DataSet ds = OrigenDeDatosDAC.GetByParam(pOrigenDeDatosBE);
            // A DataSet with no tables yields null rather than an empty list, so callers must
            // check for it.
            if (ds.Tables.Count == 0)
                return null;

            OrigenDeDatosBE origenDeDatosTmp;
            var lstResultado = new OrigenDeDatosList();
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                origenDeDatosTmp = new OrigenDeDatosBE();
                // These casts need non-null values; a database null in these columns throws
                // InvalidCastException.
                origenDeDatosTmp.IdOrigenDeDatos = (int)r["IdOrigenDeDatos"];
                origenDeDatosTmp.IdProyecto = (int)r["IdProyecto"];
                origenDeDatosTmp.Servidor = r["Servidor"].ToString();
                origenDeDatosTmp.UsaSeguridadIntegrada = (bool)r["UsaSeguridadIntegrada"];
                origenDeDatosTmp.Usuario = r["Usuario"].ToString();

                // Only values longer than 128 characters are decrypted; blank or shorter values
                // are returned exactly as stored.
                string password = r["Password"].ToString();
                if (!string.IsNullOrWhiteSpace(password) && password.Length > 128)
                    password = CnnStringProvider.DecryptString(password);
                origenDeDatosTmp.Password = password;

                origenDeDatosTmp.NombreBaseDeDatos = r["NombreBaseDeDatos"].ToString();
                origenDeDatosTmp.Observaciones = r["Observaciones"].ToString();
                lstResultado.Add(origenDeDatosTmp);
            }
            return lstResultado;
        }
        
        
        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            return OrigenDeDatosDAC.GetAllPaginated(pPageNum, pPageSize);
        }
    }
}
