using System.Windows;
using Jalrevik.Forms.FrontEnd.Silverlight;
using System.ComponentModel;

namespace Jalrevik.Forms.FrontEnd.Helper
{
    /// <summary>
    /// Attached property that fills a control's text from the translated string library when its
    /// key is set.
    /// </summary>
    public class StringLibraryHelper : DependencyObject
    {
        public static readonly DependencyProperty KeyProperty =
                    DependencyProperty.RegisterAttached("Key", typeof(string), typeof(StringLibraryHelper), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Establece el valor que va a tener una propiedad
        /// </summary>
        /// <param name="element">UIElement y sus derivados</param>
        /// <param name="value">Valor</param>
        public static void SetKey(UIElement element, string value)
        {
            // In the designer the dictionary is not loaded, so nothing is set.
            if (!DesignerProperties.IsInDesignTool)
            {
                element.SetValue(KeyProperty, (string)value);

                // Checks BusyContent first, then Text, then Content; only the first property found
                // is filled, and a control with none of them keeps only the key.
                if (element.GetType().GetProperty("BusyContent") != null)
                {
                    element.GetType().GetProperty("BusyContent").SetValue(element, GetString(value), null);
                }
                else
                {
                    if (element.GetType().GetProperty("Text") != null)
                    {
                        element.GetType().GetProperty("Text").SetValue(element, GetString(value), null);
                    }
                    else
                    {
                        if (element.GetType().GetProperty("Content") != null)
                        {
                            element.GetType().GetProperty("Content").SetValue(element, GetString(value), null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Obtiene el valor que va a tener una propiedad
        /// </summary>
        /// <param name="element">UIElement y sus derivados</param>
        /// <returns>value</returns>
        public static string GetKey(UIElement element)
        {
            // Default value is an empty string, so an element without a key returns empty rather
            // than null.
            return element.GetValue(KeyProperty).ToString();
        }

        /// <summary>
        /// Obtiene el valor del string solicitado en el diccionario
        /// desde la librería de strings con sus traducciones
        /// </summary>
        /// <param name="pszKey">Llave del string que se desea recuperar</param>
        /// <returns>string solicitado</returns>
        public static string GetString(string pszKey)
        {
            // Returns an empty string for a missing key, an empty or null dictionary, or designer
            // mode; callers cannot tell these apart from a key whose translation is empty.
            if (!DesignerProperties.IsInDesignTool)
            {
                App loApp = (App)Application.Current;

                if (loApp.StringLibraryDictionary != null && loApp.StringLibraryDictionary.Count > 0)
                {
                    if (loApp.StringLibraryDictionary.ContainsKey(pszKey))
                    {
                        return loApp.StringLibraryDictionary[pszKey];
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }

            return string.Empty;
        }
    }
}
