/*
 * Acts as the root of the form-design tree and holds only the top-level FormularioItem collection.
 * Replacing Items raises PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;
using Jalrevik.Forms.FrontEnd.Silverlight.Helper;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class RegenerarFrontEndRoot : INotifyPropertyChanged
    {

        #region Properties

        private ObservableCollection<FormularioItem> _items;

        public ObservableCollection<FormularioItem> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                NotifyPropertyChanged("Items");
            }
        }

        #endregion

        #region Constructores

        public RegenerarFrontEndRoot()
        {

            //Inicializacion de Propiedades
            Items = new ObservableCollection<FormularioItem>();
        }

        #endregion

        #region Eventos

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Metodos Privados

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }

}
