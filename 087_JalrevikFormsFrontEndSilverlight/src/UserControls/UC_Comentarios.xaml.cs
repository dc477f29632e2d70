/*
 * Collects a comment in a dialog. Comentario reads and writes the text box directly, so callers
 * set it before showing the window and read it after a true result. OK and Cancel only set
 * DialogResult, which closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public partial class UC_Comentarios : ChildWindow
    {
        public UC_Comentarios()
        {
            InitializeComponent();
        }

        public String Comentario
        {
            get
            {
                return this.txtComentarios.Text;
            }
            set
            {
                this.txtComentarios.Text=value;
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {            
                this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
       
    }
}
