/*
 * Static business layer for Atributo records that forwards inserts, updates, deletes and paged
 * listing to AtributoDAC. GetByParam builds an AtributoList by hand, reading each row of the first
 * table that the DAC returns, column by column. GetDbDataTypeFormatted maps a DatabaseType value
 * from the Repository Factory schema object model to a lower-case SQL type name, or to a fixed
 * marker text for types it does not map. DeleteByIdTabla forwards a delete keyed on a table origin
 * id.
 */
using System;
using System.Data;
using Jalrevik.Forms.BackEnd.DAC;
using Jalrevik.Forms.BackEnd.BE;
using Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base;
using Elrevio.Framework.Bases.BackEnd;

namespace Jalrevik.Forms.BackEnd.BC
{
    public class AtributoBC : BusinessComponent
    {

        public static void Insert(AtributoBE pAtributoBE)
        {
            AtributoDAC.Insert(pAtributoBE);
        }
        public static void InsertBatch(AtributoList pAtributoList)
        {
            AtributoDAC.InsertBatch(pAtributoList);
        }

        public static void Update(AtributoBE pAtributoBE)
        {
            AtributoDAC.Update(pAtributoBE);
        }

        public static void UpdateBatch(AtributoList pAtributoList)
        {
            AtributoDAC.UpdateBatch(pAtributoList);
        }

        public static void Delete(int pIdAtributo)
        {
            AtributoDAC.Delete(pIdAtributo);
        }

        public static DataSet GetAll()
        {
            return AtributoDAC.GetAll();
        }

        public static AtributoList GetByParam(AtributoBE pAtributoBE)
        {
            DataSet ds;
            ds = AtributoDAC.GetByParam(pAtributoBE);
            // A dataset with no tables yields null rather than an empty list, unlike
            // ActividadBC.GetByParam. A first table with zero rows still yields an empty list.
            if (ds.Tables.Count == 0)
            {
                return null;
            }
            AtributoBE atributoBE;
            AtributoList atributoList = new AtributoList();
            foreach(DataRow row in ds.Tables[0].Rows)
            {
                atributoBE = new AtributoBE();
                // IdAtributo is cast without an IsNull check, so a DBNull there throws
                // InvalidCastException. The nullable id columns below test IsNull first because
                // unboxing DBNull to int? would throw the same way.
                atributoBE.IdAtributo = (int?)row["IdAtributo"];
                atributoBE.IdProceso = row.IsNull("IdProceso") ? null : (int?)row["IdProceso"];
                atributoBE.IdOrigenDeDatosTabla = row.IsNull("IdOrigenDeDatosTabla") ? null : (int?)row["IdOrigenDeDatosTabla"];
                atributoBE.IdOrigenDeDatosVista = row.IsNull("IdOrigenDeDatosVista") ? null : (int?)row["IdOrigenDeDatosVista"];
                atributoBE.IdAtributoRelacionado = row.IsNull("IdAtributoRelacionado") ? null : (int?)row["IdAtributoRelacionado"];
                // Text columns go through ToString, so a DBNull value becomes an empty string
                // rather than null.
                atributoBE.Nombre = row["Nombre"].ToString();
                atributoBE.TipoAtributo = row["TipoAtributo"].ToString();
                atributoBE.TipoDeDato = row["TipoDeDato"].ToString();
                // The three flags stay null when the column is null, so an unset flag stays
                // distinct from false.
                atributoBE.EsClavePrimaria = row.IsNull("EsClavePrimaria") ? null : (bool?)row["EsClavePrimaria"];
                atributoBE.Identidad = row.IsNull("Identidad") ? null : (bool?)row["Identidad"];
                atributoBE.PermiteNulo = row.IsNull("PermiteNulo") ? null : (bool?)row["PermiteNulo"];
                atributoList.Add(atributoBE);
            }
            return atributoList;
        }
        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            return AtributoDAC.GetAllPaginated(pPageNum, pPageSize);
        }
        /// <summary>
        /// Returns the lower-case SQL type name for a schema type. For example, NVarChar gives
        /// nvarchar and Money gives money. Image, Xml, Binary, VarBinary and Timestamp all return
        /// the marker text No soportado instead of a type name.
        /// </summary>
        public static string GetDbDataTypeFormatted(DatabaseType pDbType)
        {
            string sql_dbDatatype;
            switch (pDbType)
            {
                case DatabaseType.BigInt: //"bigint"
                    sql_dbDatatype = "bigint";
                    break;
                case DatabaseType.Bit: // "bit"
                    sql_dbDatatype = "bit";
                    break;
                case DatabaseType.Char: // "char"
                    sql_dbDatatype = "char";
                    break;
                case DatabaseType.NChar: // "nchar"
                    sql_dbDatatype = "nchar";
                    break;
                case DatabaseType.NText: // "ntext"
                    sql_dbDatatype = "ntext";
                    break;
                case DatabaseType.NVarChar: // "nvarchar"
                    sql_dbDatatype = "nvarchar";
                    break;
                case DatabaseType.VarChar: // "varchar"
                    sql_dbDatatype = "varchar";
                    break;
                case DatabaseType.Text: // "text"
                    sql_dbDatatype = "text";
                    break;
                case DatabaseType.Int: // "int"
                    sql_dbDatatype = "int";
                    break;
                case DatabaseType.DateTime: // "datetime"
                    sql_dbDatatype = "datetime";
                    break;
                case DatabaseType.SmallDateTime: // "smalldatetime"
                    sql_dbDatatype = "smalldatetime";
                    break;
                case DatabaseType.Decimal: // "decimal"
                    sql_dbDatatype = "decimal";
                    break;
                case DatabaseType.Float: // "float"
                    sql_dbDatatype = "float";
                    break;
                case DatabaseType.Image: // "image"
                    // Image returns the same marker text as the Xml, Binary, VarBinary and
                    // Timestamp cases below.
                    sql_dbDatatype = "No soportado";
                    break;
                case DatabaseType.Money: // "money"
                    sql_dbDatatype = "money";
                    break;
                case DatabaseType.Real: // "real"
                    sql_dbDatatype = "real";
                    break;
                case DatabaseType.UniqueIdentifier: // "uniqueidentifier"
                    sql_dbDatatype = "uniqueidentifier";
                    break;
                case DatabaseType.SmallInt: // "smallint"
                    sql_dbDatatype = "smallint";
                    break;
                case DatabaseType.TinyInt: // "tinyint"
                    sql_dbDatatype = "tinyint";
                    break;
                case DatabaseType.Xml: // "No soportado"
                    sql_dbDatatype = "No soportado";
                    break;
                case DatabaseType.SmallMoney: // "smallmoney"
                    sql_dbDatatype = "smallmoney";
                    break;
                case DatabaseType.Binary: // "No soportado"
                    sql_dbDatatype = "No soportado";
                    break;
                case DatabaseType.VarBinary: // "No soportado"
                    sql_dbDatatype = "No soportado";
                    break;
                case DatabaseType.Timestamp: // "No soportado"
                    sql_dbDatatype = "No soportado";
                    break;
                case DatabaseType.Number: // "number"
                    sql_dbDatatype = "number";
                    break;
                // Any enum value without a case, such as one cast from an unlisted integer, lands
                // here and yields an empty string.
                default:
                    sql_dbDatatype = string.Empty;
                    break;
            }
            // Every branch assigns a non-null string, so the result is never null.
            return sql_dbDatatype.Trim();
        }
        /// <summary>
        /// Takes an IdOrigenDeDatosTabla value rather than the IdAtributo key that Delete takes.
        /// </summary>
        public static void DeleteByIdTabla(int idOrigenDeDatosTabla)
        {
            AtributoDAC.DeleteByIdTabla(idOrigenDeDatosTabla);
        }
    }
}
