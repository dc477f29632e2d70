/*
 * Reads schema information from the database server described by an OrigenDeDatosBE: the names of
 * its databases, and the tables and views of one chosen database. GetConnectionString builds the
 * base string from the server and credentials. GetBasesDeDatos passes that string to EsquemaDAC
 * and reads the returned rows. GetTablas and GetVistas first point the string at NombreBaseDeDatos
 * through Initial Catalog, then hand it to DbSchemaDiscoverer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.RepositoryFactory.SchemaDiscovery;
using Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.DAC;
using Jalrevik.Forms.Utils.Encrypter;


namespace Jalrevik.Forms.BackEnd.BC
{
    public class EsquemaBC
    {
        #region GetBasesDeDatos
        public static List<string> GetBasesDeDatos(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            List<string> lstResultado = new List<string>();

            if (pOrigenDeDatosBE != null)
            {
                // The using block disposes the reader once every row has been read; each row adds
                // its DATABASE_NAME value as text.
                using (IDataReader dr = EsquemaDAC.GetBasesDeDatos(GetConnectionString(pOrigenDeDatosBE)))
                {
                    while (dr.Read())
                    {
                        lstResultado.Add(dr["DATABASE_NAME"].ToString());
                    }
                }
            }
            return lstResultado;
        }
        #endregion


        #region GetTablas
        public static List<Table> GetTablas(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            List<Table> lstResultado = new List<Table>();

            if (pOrigenDeDatosBE != null)
            {
                string cnnStr = GetConnectionString(pOrigenDeDatosBE);
                // Without a database name no discovery runs and the empty list is returned,
                // although GetConnectionString has already replaced null fields on the source.
                if (!string.IsNullOrEmpty(pOrigenDeDatosBE.NombreBaseDeDatos))
                {
                    DbConnectionStringBuilder cnnStrBuilder = new DbConnectionStringBuilder();
                    cnnStrBuilder.ConnectionString = cnnStr;
                    // Setting Initial Catalog through the builder replaces any catalog key already
                    // in the string instead of adding a second one.
                    cnnStrBuilder["Initial Catalog"] = pOrigenDeDatosBE.NombreBaseDeDatos;
                    cnnStr = cnnStrBuilder.ConnectionString;

                    DbSchemaDiscoverer discoverer = new DbSchemaDiscoverer(cnnStr);
                    // If DiscoverTables returns null, the checks below skip it and the caller gets
                    // null.
                    lstResultado = discoverer.DiscoverTables();

                    if (lstResultado != null && lstResultado.Count > 0)
                    {
                        foreach (Table table in lstResultado)
                        {
                            // ToUpper makes the match case-insensitive, so "Adjuntos" is dropped
                            // too, and only the first match is removed.
                            if (table.Name.ToUpper() == "ADJUNTOS")
                            {
                                lstResultado.Remove(table);
                                // The loop must end right after Remove, because continuing a
                                // foreach over a List that has just changed throws
                                // InvalidOperationException.
                                break;
                            }
                        }
                    }
                }
            }

            return lstResultado;
        }
        #endregion


        #region GetVistas
        public static List<View> GetVistas(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            List<View> lstResultado = new List<View>();

            if (pOrigenDeDatosBE != null)
            {
                string cnnStr = GetConnectionString(pOrigenDeDatosBE);
                if (!string.IsNullOrEmpty(pOrigenDeDatosBE.NombreBaseDeDatos))
                {
                    DbConnectionStringBuilder cnnStrBuilder = new DbConnectionStringBuilder();
                    cnnStrBuilder.ConnectionString = cnnStr;
                    cnnStrBuilder["Initial Catalog"] = pOrigenDeDatosBE.NombreBaseDeDatos;
                    cnnStr = cnnStrBuilder.ConnectionString;

                    DbSchemaDiscoverer discoverer = new DbSchemaDiscoverer(cnnStr);
                    lstResultado = discoverer.DiscoverViews();
                }
            }

            return lstResultado;
        }
        #endregion


        public static string GetConnectionString(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            string cnnStr = string.Empty;
            DbConnectionStringBuilder cnnStrBuilder = new DbConnectionStringBuilder();

            // Null fields are replaced with empty strings on the caller's own object, so the
            // source comes back changed.
            if (pOrigenDeDatosBE.Servidor == null)
                pOrigenDeDatosBE.Servidor = string.Empty;

            cnnStrBuilder["Data Source"] = pOrigenDeDatosBE.Servidor;

            // With integrated security off, User ID and Password are written into the string as
            // given. Otherwise only Integrated Security=SSPI is added and any stored user or
            // password is left out; for example, Servidor "srv01" then yields just a Data Source
            // of srv01 and Integrated Security of SSPI.
            if (pOrigenDeDatosBE.UsaSeguridadIntegrada == false)
            {
                if (pOrigenDeDatosBE.Usuario == null)
                    pOrigenDeDatosBE.Usuario = string.Empty;

                if (pOrigenDeDatosBE.Password == null)
                    pOrigenDeDatosBE.Password = string.Empty;

                cnnStrBuilder["User ID"] = pOrigenDeDatosBE.Usuario;
                cnnStrBuilder["Password"] = pOrigenDeDatosBE.Password;
            }
            else
                cnnStrBuilder["Integrated Security"] = "SSPI";

            cnnStr = cnnStrBuilder.ConnectionString;

            return cnnStr;
        }
    }
}
