/*
 * Wraps form definition data in a tree that templates can walk: a FormularioDefEx holds sections
 * and a flat list of controls, each SeccionEx holds columns, each ColumnaEx holds the controls
 * placed in it, and a ControlEx can hold sections of its own. Every list is created empty in its
 * constructor and exposed only through a getter, so callers build the tree by adding to the
 * returned lists. ControlEx also carries optional validation settings and two value source
 * strings, and derives an element id from the wrapped control.
 */
using CodeGenerator.Back.Common;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
using System;
using System.Collections.Generic;

namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    public class ControlEx
    {
        private Control _source;
        private List<SeccionEx> _Secciones;
        private int _iSec;

        /// <summary>
        /// Stays null unless a caller assigns it, while both value source strings default to empty.
        /// </summary>
        public ValidacionEx Validacion;
        public string ValueSource = string.Empty;
        public string ValueSourceMostrar = string.Empty;

        public ControlEx(Control pCtrl, int pSec)
        {
            this._source = pCtrl;
            this._iSec = pSec;
            this._Secciones = new List<SeccionEx>();
        }

        public Control Source { get { return this._source; } }
        public int Sec { get { return this._iSec; } }
        public String Id
        {
            get
            {
                // The prefix is chosen by exact runtime type, so a subclass of a listed type or
                // any unlisted control type gets an empty prefix.
                var prefix = string.Empty;
                Type t = _source.GetType();
                if (t == typeof(TextBox))
                    prefix = "txt";
                else if (t == typeof(Combo))
                    prefix = "sel";
                else if (t == typeof(Label))
                    prefix = "lbl";
                else if (t == typeof(SelectorFecha))
                    prefix = "dt";
                else if (t == typeof(Busqueda))
                    prefix = "bus";
                else if (t == typeof(Grilla))
                    prefix = "grilla";

                // The section index set in the constructor is appended so that equally named
                // controls in different sections get different ids; for example, a Combo named X
                // in section 3 yields "sel" + MakeValidIdentifierName("X") + "3".
                return prefix + Common.MakeValidIdentifierName(_source.Nombre) + this._iSec;
            }
        }

        public List<SeccionEx> Secciones { get { return this._Secciones; } }

    }

    public class ValidacionEx
    {
        public string comparetype;
        public string compareoperator;
        public string comparevalueSource;
        public string minvalueSource;
        public string maxvalueSource;
        public string expresionRegular;
    }

    public class ColumnaEx
    {
        private string _nombre;
        /// <summary>
        /// Stored exactly as passed to the constructor; nothing here checks its range or that a
        /// section's widths add up to anything.
        /// </summary>
        private int _anchoPorcentaje;
        private List<ControlEx> _controles;

        public ColumnaEx(string pNombre, int pAnchoPorcentaje)
        {
            this._nombre = pNombre;
            this._anchoPorcentaje = pAnchoPorcentaje;
            this._controles = new List<ControlEx>();
        }

        public String Nombre { get { return this._nombre; } }
        public int AnchoPorcentaje { get { return this._anchoPorcentaje; } }
        public List<ControlEx> Controles { get { return this._controles; } }
    }

    public class SeccionEx
    {
        private string _nombre;
        private List<ColumnaEx> _columnas;

        public SeccionEx(string pNombre)
        {
            this._nombre = pNombre;

            this._columnas = new List<ColumnaEx>();
        }

        public String Nombre { get { return this._nombre; } }
        public List<ColumnaEx> Columnas { get { return this._columnas; } }
    }

    public class FormularioDefEx
    {
        private string _nombre;
        private List<SeccionEx> _secciones;
        private List<ControlEx> _controles;
        public FormularioDefEx(string pNombre)
        {
            this._nombre = pNombre;

            this._secciones = new List<SeccionEx>();
            this._controles = new List<ControlEx>();
        }

        public String Nombre { get { return this._nombre; } }
        public List<SeccionEx> Secciones { get { return this._secciones; } }
        public List<ControlEx> Controles { get { return this._controles; } }
    }
}
