/*
 * Reads and writes rows of the SQL Server table Adjuntos through Dapper. Each method decrypts the
 * connection string for key ConnectionStringKey and opens its own connection, and Dapper maps
 * columns to AdjuntosBE properties by name.
 */
using Dapper;
using Jalrevik.Forms.Utils.Encrypter;
using [NAMESPACE_BE];
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace [NAMESPACE]
{
    /// <summary>The attachments of the transactions, in the data source's table Adjuntos.</summary>
    public class AdjuntosDAC
    {
        public static List<AdjuntosBE> GetByTrxId(string pszTrxId)
        {
            string szCnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("ConnectionStringKey");

            using (IDbConnection db = new SqlConnection(szCnnString))
            {
                return db.Query<AdjuntosBE>("SELECT * FROM [Adjuntos] WHERE [TrxId] = @TrxId", new { TrxId = pszTrxId }).ToList();
            }
        }

        public static AdjuntosBE GetById(int piIdAdjunto)
        {
            string szCnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("ConnectionStringKey");

            using (IDbConnection db = new SqlConnection(szCnnString))
            {
                // Returns null when no row has that id.
                return db.Query<AdjuntosBE>("SELECT * FROM [Adjuntos] WHERE [IdAdjunto] = @IdAdjunto", new { IdAdjunto = piIdAdjunto }).FirstOrDefault();
            }
        }

        public static int Insert(AdjuntosBE pAdjunto)
        {
            string szCnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("ConnectionStringKey");

            using (IDbConnection db = new SqlConnection(szCnnString))
            {
                // Dapper binds @TrxId, @Nombre and @Contenido from pAdjunto's properties.
                // SCOPE_IDENTITY in the same batch returns the new IdAdjunto, and Single expects
                // exactly one row.
                return db.Query<int>("INSERT INTO [Adjuntos] ([TrxId], [Nombre], [Contenido]) VALUES (@TrxId, @Nombre, @Contenido); SELECT CAST(SCOPE_IDENTITY() AS int)", pAdjunto).Single();
            }
        }
    }
}
