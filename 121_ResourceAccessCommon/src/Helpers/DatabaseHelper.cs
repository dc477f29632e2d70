using Microsoft.Practices.EnterpriseLibrary.Data;
using JALREVIK.BPMSuite.Common;
using Elrevio.LorneZa.Helpers.Data;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace ResourceAccess.Common.Helpers
{
    public static class DatabaseHelper
    {
        /// <summary>
        /// Database used from the EnterpriseLibrary of Microsoft to execute stored procedures
        /// </summary>
        /// <param name="pService"></param>
        /// <returns></returns>
        public static GenericDatabase GetDatabase(EService pService)
        {
            // The provider is always SqlClient, whatever service is asked for.
            DbProviderFactory dbf = DbProviderFactories.GetFactory("System.Data.SqlClient");
            // The enum name is used as the service key, so renaming an EService member changes
            // which connection string is looked up.
            return new GenericDatabase(GetConnectionString(pService.ToString()), dbf);
        }

        /// <summary>
        /// Connection strings needed for access to the database
        /// </summary>
        /// <param name="pszService"></param>
        /// <returns></returns>
        public static string GetConnectionString(string pszService)
        {
            string stringConnection = JALREVIK.BPMSuite.Common.ObdaTix.Engine.GetCnnString(pszService.ToString());
            // Drops everything up to and including the first ';'. With no ';', IndexOf gives -1,
            // so Remove(0, 0) returns the string unchanged.
            return stringConnection.Remove(0, stringConnection.IndexOf(";") + 1);
        }
    }
}
