/*
 * Silverlight user control with no behavior beyond loading its markup.
 */
namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    using System.Windows.Controls;

    public partial class UC_PropertyGrid : UserControl
    {
        public UC_PropertyGrid()
        {
            // Builds the markup's visual tree before named elements are usable.
            InitializeComponent();
        }
    }
}
