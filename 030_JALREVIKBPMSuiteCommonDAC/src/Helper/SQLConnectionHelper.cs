using System.Data.SqlClient;
using JALREVIK.BPMSuite.Common.Common;

namespace JALREVIK.BPMSuite.Common.DAC.Helper
{
    /// <summary>
    /// Configuración de la conexión SQL
    /// </summary>
    public class SQLConnectionHelper
    {
        #region Public Vars
        /// <summary>
        /// Cadena de Conexión
        /// </summary>
        public static string connectionString;
        #endregion

        #region Private Vars
        /// <summary>
        /// Parámetros de conexión de SQL.
        /// </summary>
        protected SqlConnection _connection;
        #endregion

        #region Constructors
        /// <summary>
        /// Confgurar parametros de conexion para BD.
        /// Este constructor se realice un llama a la funcion que recupera el string de conexion
        /// </summary>
        static SQLConnectionHelper()
        {
            // The static constructor runs once per AppDomain, before the first use of
            // connectionString. The empty-string check is always true, so the configuration value
            // is always loaded.
            connectionString = string.Empty;
            if (connectionString == string.Empty)
            {
                // Every static data-access method reads this field. Because it is public and
                // static, changing it redirects all later calls that use it.
                connectionString = Configuration.GetCnnStringJalrevikBPM();
            }
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// Propiedad para conectarse a la Base de datos.
        /// </summary>
        protected SqlConnection connection
        {
            get
            {
                // The connection is created lazily and cached per instance. Once created it is
                // reused even if it has since been closed, because only null triggers a new one.
                return _connection ?? (_connection = GetOpenConnection());  //Si la conexión no es nula, retornar la conexión, sino retornar la función para establecer la conexión.
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Configurar y realizar la conexión a la base de datos indicada en el archivo de configuración.
        /// </summary>
        /// <returns>Retorna la conexión realizada.</returns>
        protected SqlConnection GetOpenConnection()
        {
            //Definición del tipo de conexión.
            SqlConnection connection = new SqlConnection(Configuration.GetCnnStringJalrevikBPM());  //Configurar conexión.
            // The connection is returned already open, and the caller owns it and must dispose it.
            connection.Open();  //Abrir conexión a la base de datos.
            return connection;  //Retornar conexión realizada.
        }

        #endregion
    }
}
