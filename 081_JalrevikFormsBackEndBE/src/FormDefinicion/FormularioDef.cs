/*
 * Root of a form design: FormularioDef holds Secciones, each Seccion holds Columnas, each Columna
 * holds Controles, and Grilla controls nest their own Secciones.
 */
using System;
using System.Collections.Generic;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Form del Diseñador de Formulario.
    /// </summary>
    [Serializable()]
    public class FormularioDef
    {
        public int IdFormulario;
        public string Nombre;
        public string Titulo;
        public string Adjunto;
        public bool EvitaHacerActivityEnd;
        public bool CompatibilidadMobile;
        public List<Seccion> Secciones;
    }
}
