/*
 * Holds the top-level FormularioItem nodes of the designer tree; deeper levels hang off each
 * node's own Items collection. Replacing Items raises PropertyChanged so bindings switch to the
 * new collection, while ObservableCollection itself reports items added to or removed from the
 * current collection.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using Jalrevik.Forms.FrontEnd.Silverlight;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Helper;


namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class Root : INotifyPropertyChanged
    {
        private ObservableCollection<FormularioItem> _items;

        /// <summary>
        /// Starts with an empty collection, so Items is not null unless a caller assigns null.
        /// </summary>
        public Root()
        {
            Items = new ObservableCollection<FormularioItem>();

        }

        public ObservableCollection<FormularioItem> Items
        {
            get
            {
                return this._items;
            }
            set
            {
                this._items = value;
                NotifyPropertyChanged("Items");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
