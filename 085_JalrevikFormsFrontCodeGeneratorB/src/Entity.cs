/*
 * Holds one entity's base name and derives the class and variable names built from it by fixed
 * suffixes or a prefix, along with a list of AtributoBE fields and an int-to-int map; both
 * collections start empty but can be replaced through their public setters.
 */
using CodeGenerator.Back.Common;
using Jalrevik.Forms.BackEnd.BE;
using System;
using System.Collections.Generic;

namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    public class Entity
    {
        private String _name;

        public String ControlBusquedaAsociado;
        public String ControlBusquedaCampoValor;
        public Entity(string pName)
        {
            this._name = pName;
            this.Fields = new List<AtributoBE>();
            this.DbRdMaps = new Dictionary<int, int>();
        }

        /// <summary>
        /// For a name "Cliente", BEName gives "ClienteBE", ListName "ClienteList" and OName
        /// "oCliente".
        /// </summary>
        public string BEName { get { return this._name + "BE"; } }
        public string BCName { get { return this._name + "BC"; } }
        public string DACName { get { return this._name + "DAC"; } }
        public string ListName { get { return this._name + "List"; } }
        public string OName { get { return "o" + this._name; } }

        public string PropertyName { get { return this._name; } }
        public List<AtributoBE> Fields { get; set; }
        public Dictionary<int, int> DbRdMaps { get; set; }
    }
}
