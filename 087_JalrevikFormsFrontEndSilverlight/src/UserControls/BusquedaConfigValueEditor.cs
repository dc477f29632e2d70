/*
 * Empty class with only a parameterless constructor and no state.
 */
using System.Windows.Controls;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public class BusquedaConfigValueEditor
    {
  
        public BusquedaConfigValueEditor()
        {
             
        }       


     
    }
}
