/*
 * Shows a localized outcome message for a finished transaction, chosen by the result passed to the
 * constructor. Processed and Canceled each have their own text. Any other value leaves the label
 * as defined in markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Jalrevik.Forms.FrontEnd.Helper;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Views
{
    public partial class TransaccionResultado : Page
    {
        public TransaccionResultado(TransactionResults pResult )
        {
            InitializeComponent();

            switch (pResult)
            {
                case TransactionResults.Processed:
                    txtMessage.Content = StringLibraryHelper.GetString("vwTransaccionResultado|procesada");
                    break;

                case TransactionResults.Canceled:
                    txtMessage.Content = StringLibraryHelper.GetString("vwTransaccionResultado|cancelada");
                    break;

                default:
                    break;
            }

            
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {

        }

        
    }
}
