using Jalrevik.Forms.BackEnd.BE.FormDefinicion;

namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    /// <summary>
    /// What the views ask of a control while writing its validation rules: whether it must be
    /// filled, and whether its value (the bound field's SQL type) is a number or a date.
    /// </summary>
    public static class ControlExtensions
    {
        public static bool Required(this Control pControl)
        {
            if (pControl is TextBox) return ((TextBox)pControl).Requerido;
            if (pControl is Combo) return ((Combo)pControl).Requerido;
            if (pControl is ComboMultiSelect) return ((ComboMultiSelect)pControl).Requerido;
            if (pControl is CheckBox) return ((CheckBox)pControl).Requerido;
            if (pControl is SelectorFecha) return ((SelectorFecha)pControl).Requerido;
            if (pControl is Busqueda) return ((Busqueda)pControl).Requerido;
            if (pControl is ArchivoAdjunto) return ((ArchivoAdjunto)pControl).Requerido;
            return false;
        }

        public static bool IsNumeric(this OrigenDeDatos pOrigen)
        {
            switch (SqlType(pOrigen))
            {
                case "bigint": case "int": case "smallint": case "tinyint": case "decimal": case "numeric":
                case "float": case "real": case "money": case "smallmoney": case "number":
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsDate(this OrigenDeDatos pOrigen)
        {
            string lszType = SqlType(pOrigen);
            return lszType == "datetime" || lszType == "smalldatetime" || lszType == "date";
        }

        /// <summary>A search control's value is the field it is bound to.</summary>
        public static bool IsNumeric(this Busqueda pBusqueda)
        {
            return pBusqueda.OrigenDatos.IsNumeric();
        }

        public static bool IsDate(this Busqueda pBusqueda)
        {
            return pBusqueda.OrigenDatos.IsDate();
        }

        private static string SqlType(OrigenDeDatos pOrigen)
        {
            return pOrigen == null || pOrigen.TipoDato == null ? string.Empty : pOrigen.TipoDato.Trim().ToLowerInvariant();
        }
    }
}
