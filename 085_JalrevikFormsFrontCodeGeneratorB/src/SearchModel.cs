/*
 * Builds the data model for a generated search form from a search definition. The constructor does
 * all the work in a fixed order: it stores the definition, looks up the data source table name and
 * the primary key attribute through the back-end lookups, then turns the definition's display
 * fields into grid columns. The form name is derived from the form id and control id, and FileName
 * and ClassName are derived from it on first access and then cached.
 */
using System.Collections.Generic;
using Jalrevik.Forms.BackEnd.BC;
using Jalrevik.Forms.BackEnd.BE;
using CodeGenerator.Back.Common;

namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    /// <summary>
    /// One grid column; hidden and search hold the lowercase strings "true" or "false" rather than
    /// booleans, as set in BuildColumns.
    /// </summary>
    public class SearchColumn
    {
        public string name;
        public string index;
        public string label;
        public string hidden;
        public string search;
    }
    public class SearchModel: Model
    {
        #region Declarations
        private const string SUFIX = "Search";
        private const string PREFIX = "frm";
        private string _name;
        private string _tableName;
        private string _path;
        private string _fileName;
        private string _className;        
        private Dictionary<DeployBC.Namespace, string> _nameSpaces;
        private BackEnd.BE.FormDefinicion.Busqueda _busquedaDef;
        private List<SearchColumn> _columns;
        private string _entityKey;
        #endregion

        #region Constructors
        /// <summary>
        /// Crea un modelo de form de busqueda
        /// </summary>
        /// <param name="pNameSpaces"></param>
        /// <param name="pIdForm"></param>
        /// <param name="pIdCtrl"></param>
        /// <param name="pPath"></param>
        public SearchModel(Dictionary<DeployBC.Namespace, string> pNameSpaces, int pIdForm, string pIdCtrl, string pPath, BackEnd.BE.FormDefinicion.Busqueda pBusquedaDef)
        {
            this._nameSpaces = pNameSpaces
            ; string idForm = pIdForm.ToString().PadLeft(5, '0');
            if (idForm.Length > 5)
            {
                idForm = idForm.Substring(idForm.Length - 5);
            }
            // E.g. form 42 with control "Buscar" gives "frm00042Buscar"; a null control id adds
            // nothing.
            this._name = PREFIX + idForm + (pIdCtrl);

            this._path = pPath;
            // The definition must be stored before GetName, GetEntityKey and BuildColumns run,
            // since all three read it, and the list must exist before BuildColumns fills it.
            this._busquedaDef = pBusquedaDef;
            _columns = new List<SearchColumn>();
            
            this._tableName = GetName();
            this._entityKey = GetEntityKey();
            BuildColumns();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Name is id for currente form
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// File Name for Actual Model
        /// </summary>
        public string FileName
        {
            get
            {
                // The name is never empty because it always holds the prefix and five digits, so
                // this runs once. Names over 20 characters are cut before the suffix is added,
                // e.g. a 25-character name gives its first 20 characters plus "Search", 26 in all.
                if (string.IsNullOrEmpty(_fileName))
                {
                    this._fileName = _name;
                    if (_fileName.Length > 20)
                    {
                        _fileName = _fileName.Substring(0, 20);
                    }
                    _fileName += SUFIX;
                }
                return _fileName;
            }
        }

        public string Path
        {
            get { return _path; }

        }

        public string ClassName
        {
            get
            {
                // Unlike FileName, the class name is not shortened, only made a valid identifier
                // before the suffix is added.
                if (string.IsNullOrEmpty(_className))
                {
                    this._className = Common.MakeValidIdentifierName(_name) + SUFIX;
                }
                return _className;
            }
        }

        public Dictionary<DeployBC.Namespace, string> NameSpaces
        {
            get { return _nameSpaces; }
        }

        public string TableName
        {
            get { return _tableName; }
        }

        public BackEnd.BE.FormDefinicion.Busqueda BusquedaDef
        {
            get { return _busquedaDef; }
        }

        public List<SearchColumn> Columns
        {
            // Returns the model's own list, so changes made by callers show up in the model.
            get { return _columns; }
        }

        public string EntityKey
        {
            get { return _entityKey; }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Get the name of the datasource table
        /// </summary>
        /// <returns></returns>
        private string GetName()
        {
            string result = string.Empty;

            // Only the first matching table is used; if the lookup returns null or nothing, the
            // name stays empty.
            OrigenDeDatosTablaList odttList = OrigenDeDatosTablaBC.GetByParam(new OrigenDeDatosTablaBE() { IdOrigenDeDatosTabla = _busquedaDef.IdTabla });
            if (odttList != null && odttList.Count >= 1)
            {
                result = odttList[0].NombreTabla;
            }
            return result;
        }

        /// <summary>
        /// Build columns
        /// </summary>
        private void BuildColumns()
        {
            // Clearing first keeps repeated builds from adding duplicate columns.
            _columns.Clear();
            SearchColumn s;
            // One column per display field, in definition order; name, index and label all take
            // the field name, and hidden is the opposite of EsCampoMostrar.
            foreach (BackEnd.BE.FormDefinicion.CampoMostrarBusqueda cmb in _busquedaDef.CamposMostrarEnBusqueda)
            {
                s = new SearchColumn();
                s.name = cmb.NombreCampo;
                s.index = cmb.NombreCampo;
                s.label = cmb.NombreCampo;
                s.hidden = cmb.EsCampoMostrar ? "false" : "true";
                s.search = cmb.EsFiltro ? "true" : "false";
                _columns.Add(s);
            }
        }

        /// <summary>
        /// Returns the key for id of grid
        /// </summary>
        /// <returns></returns>
        private string GetEntityKey()
        {
            // Stays empty when the table has no attributes or none is marked as primary key.
            string result = string.Empty;
            //Obtengo la tabla entity desde el idOrigenDeDatosTabla obtenido de la busqueda
            AtributoList aList = AtributoBC.GetByParam(new AtributoBE() { IdOrigenDeDatosTabla = _busquedaDef.IdTabla });
            if (aList != null && aList.Count >= 1)
            {
                foreach (AtributoBE a in aList)
                {
                    if (a.EsClavePrimaria.Value)
                    {
                        //Obtengo como estpa escrita la clave primaria en la entity
                        result = a.Nombre;
                        //busco solo la primera clave primaria, en caso de existir mas de un EsClavePrimaria=True
                        break;
                    }
                }
            }
            return result;
        }


        #endregion
    }
}
