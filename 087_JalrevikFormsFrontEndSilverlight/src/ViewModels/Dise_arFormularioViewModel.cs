/*
 * Backs a form designer by keeping a tree of FormularioItem nodes under NodoRoot (form node, then
 * sections, then columns, then controls) and converting it to and from the FormularioDef structure
 * that FormularioModel loads, saves, previews and packages. Loading starts with ObtenerActividad.
 * Its handler records the activity and, when the activity already has a form, requests that
 * definition; _model_GetFormDefinitionCompleted then rebuilds the tree through the reverse Cast
 * methods. SetDefaultItems instead seeds a tree with one section and one column. DownloadDeploy
 * and ObtenerVistaPrevia read the tree through ObtenerFormDefinition, which maps each node's
 * property object to a control entity through the Cast…BE methods, while GuardarForm receives a
 * definition as a parameter. Results return through model events that the handlers re-raise as
 * this class's own events, and _IdformularioOriginal plus the reuse and modify flags decide which
 * save call GuardarForm makes.
 */
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
 { 
    /// <summary>
    /// Clase para manejo del formulario
    /// </summary>
    public class DiseñarFormularioViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Model that performs the load, save, preview, package and cancel requests. The
        /// constructor subscribes to its completion events once, and they stay attached for the
        /// life of this view model.
        /// </summary>
        private FormularioModel _model;
        private ActividadModel _actividadModel;
        /// <summary>
        /// Id of the form already stored for the current activity. It is set when the loaded
        /// activity carries a form id or when a save completes, and it stays null while the form
        /// has not been persisted. ObtenerFormDefinition copies it into the definition, and
        /// GuardarForm uses it to choose between creating and updating a form.
        /// </summary>
        private int? _IdformularioOriginal;
        /// <summary>
        /// Not created in the constructor; ObtenerAtributos replaces it with a new instance on
        /// every call.
        /// </summary>
        private AtributoModel _atributoModel;
        /// <summary>
        /// Root of the designer tree. Every method here that reads the tree treats
        /// NodoRoot.Items[0] as the form node, so the root is expected to hold exactly one form
        /// node.
        /// </summary>
        private Root _nodoRoot;
        private ActividadBE _actividadSelected;
        /// <summary>
        /// Filled by _model_GetFormulariosByIdProcesoCompleted, which puts a placeholder entry
        /// without an id at index 0 ahead of the real forms.
        /// </summary>
        private ObservableCollection<FormularioBE> _Formularios;
        /// <summary>
        /// Either one of the listed forms (possibly the id-less placeholder) or, after a save, the
        /// saved form written directly by _model_SaveFormularioCompleted.
        /// </summary>
        private FormularioBE _formularioSelected;        
        /// <summary>
        /// Set from the view. Together with _esModificarFormulario and FormularioSelected it picks
        /// the branch GuardarForm takes.
        /// </summary>
        private bool _esReutilizarFormulario;
        private bool _esModificarFormulario;
        /// <summary>
        /// Together with szNombreProyecto, read by SetProyecto each time a request needs a
        /// ProyectoBE. Neither value is validated here.
        /// </summary>
        private int iIdProyecto;
        private string szNombreProyecto;
        /// <summary>
        /// Bytes of the last successful package download. OnDownloadDeployCompleted overwrites it
        /// only when a non-null result arrives.
        /// </summary>
        private byte[] _deploy;
        /// <summary>
        /// Set true when a long request starts and false in the download and cancel completion
        /// handlers.
        /// </summary>
        private bool bIsBusy;

        #region Eventos Publicos

        /// <summary>
        /// Evento para obtencion de formularios
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> GetFormulariosCompleted;

        /// <summary>
        /// Evento para descarga de deploy
        /// </summary>
        public event RoutedEventHandler DownloadDeployCompleted;

        /// <summary>
        /// Evento para guardado de formulario
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> SaveFormularioCompleted;

        /// <summary>
        /// Evento para obtencion de actividad
        /// </summary>
        public event RoutedPropertyChangedEventHandler<ActividadBE> GetActividadCompleted;

        /// <summary>
        /// Evento para cancelacion de actividad
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> ActivityCancelCompleted;

        /// <summary>
        /// Evento de completitud de definición de formulario
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> FormularioDefinitionInitializedCompleted;

        /// <summary>
        /// Evento de completitud de URL de vista previa de formulario
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> GetUrlPReviweFormCompleted;
        #endregion       

        ///<summary>
        ///DiseñarFormularioViewModel
        ///</summary>
        public DiseñarFormularioViewModel()
        {
            // The models are created before NodoRoot and the subscriptions so every handler below
            // has a target. The form-list handler and the activity model's handler are attached by
            // the methods that start those requests, not here.
            _model = new FormularioModel();
            _actividadModel = new ActividadModel();
            // Assigned through the property, so PropertyChanged fires, although nothing can be
            // subscribed yet during construction.
            NodoRoot = new Root();
            IsBusy = false;
            // Each model event is wired once per instance here. The handlers translate the model's
            // payloads into this class's state and its public events.
            _model.GetFormDefinitionCompleted += new RoutedPropertyChangedEventHandler<FormularioDef>(_model_GetFormDefinitionCompleted);
            _model.SaveFormularioCompleted += new RoutedPropertyChangedEventHandler<FormularioBE>(_model_SaveFormularioCompleted);
            _model.DownloadDeployCompleted += OnDownloadDeployCompleted;
            _model.FormularioModelCanceled += new EventHandler<ActivityCancelCompletedEventArgs>(_model_FormularioModelCanceled);
            _model.GetUrlPReviweFormCompleted += new RoutedPropertyChangedEventHandler<string>(_model_GetUrlPReviweFormCompleted);
        }
        
        /// <summary>
        /// Metodo para setear los items por defecto
        /// </summary>
        public void SetDefaultItems()
        {
            // Requires ActividadSelected to be set: its description becomes the form's name and
            // title and the form node's label.
            FormularioProperties formProp = new FormularioProperties() { Name = _actividadSelected.msz_DescripcionActividadJalrevik, Titulo = _actividadSelected.msz_DescripcionActividadJalrevik };
            // The section and column captions come from the localized string library under the
            // view's keys, so the default tree is labelled in the current UI language.
            SectionProperties sectionProp = new SectionProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion") };
            ColumnProperties colProp = new ColumnProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna") };
            // The chained Items[0] indexers reach the node just added only when NodoRoot started
            // empty. If a form node already existed, the new section and column would be attached
            // under that earlier node instead.
            NodoRoot.Items.Add(new FormularioItem(_actividadSelected.msz_DescripcionActividadJalrevik, DiseñarFormulario_TipoControl.Formulario, formProp));
            NodoRoot.Items[0].Items.Add(new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion"), DiseñarFormulario_TipoControl.Seccion, sectionProp));
            NodoRoot.Items[0].Items[0].Items.Add(new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna"), DiseñarFormulario_TipoControl.Columna, colProp));
          
            // Raised with old value false and new value true, the same signal
            // _model_GetFormDefinitionCompleted sends. The view can therefore handle a freshly
            // seeded tree and a loaded one through one handler.
            if (FormularioDefinitionInitializedCompleted != null)
            {
                FormularioDefinitionInitializedCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        #region Propiedades

        /// <summary>
        /// Propiedad para el nodo raiz del modelo
        /// </summary>
        public Root NodoRoot
        {
            get { return _nodoRoot; }
            set
            {
                // Replacing the whole root raises NodoRoot so bound tree views rebind. Changes
                // made inside NodoRoot.Items do not pass through this setter.
                _nodoRoot = value;
                NotifyPropertyChanged("NodoRoot");
            }
        }

        /// <summary>
        /// Propiedad para manejo de la actividad
        /// </summary>
        public ActividadBE ActividadSelected
        {
            get { return _actividadSelected; }
            set
            {
                // Set by _actividadModel_GetActividadByParamCompleted. SetDefaultItems and
                // GuardarForm dereference it, so they require it to be set first.
                _actividadSelected = value;
                NotifyPropertyChanged("ActividadSelected");
            }
        }

        /// <summary>
        /// Colección de formularios a mostrar
        /// </summary>
        public ObservableCollection<FormularioBE> Formularios
        {
            get { return _Formularios; }
            set
            {
                // The assigned collection already carries the placeholder entry at index 0 when it
                // comes from the list handler.
                _Formularios = value;
                NotifyPropertyChanged("Formularios");
            }
        }

        /// <summary>
        /// Propiedad para el formulario seleccionado de la lista
        /// </summary>
        public FormularioBE FormularioSelected
        {
            get { return _formularioSelected; }
            set
            {
                // _model_SaveFormularioCompleted writes the backing field directly, so that update
                // raises no notification even though this setter does.
                _formularioSelected = value;
                NotifyPropertyChanged("FormularioSelected");
            }
        }

        /// <summary>
        /// Propiedad para saber si el usuario selecciono reutilizar formulario
        /// </summary>
        public bool EsReutilizarFormulario
        {
            get { return _esReutilizarFormulario; }
            set
            {
                // Read only by GuardarForm, which sends a reuse request only when this is true, a
                // form is selected and modification is not requested.
                _esReutilizarFormulario = value;
                NotifyPropertyChanged("EsReutilizarFormulario");
            }
        }

        /// <summary>
        /// Propiedad para saber si el usuario selecciono modificar formulario
        /// </summary>
        public bool EsModificarFormulario
        {
            get { return _esModificarFormulario; }
            set
            {
                // When true, GuardarForm saves the edited definition as a new form and sends false
                // for reuse, whatever EsReutilizarFormulario holds.
                _esModificarFormulario = value;
                NotifyPropertyChanged("EsModificarFormulario");
            }
        }

        /// <summary>
        /// Propiedad para el id de proyecto a editar
        /// </summary>
        public int IdProyecto
        {
            // Unlike the properties above, this setter raises no PropertyChanged. Its value is
            // only read when SetProyecto builds a request.
            get { return iIdProyecto; }
            set { iIdProyecto = value; }
        }

        /// <summary>
        /// Propiedad para el nombre de proyecto a editar
        /// </summary>
        public string NombreProyecto
        {
            get { return szNombreProyecto; }
            set { szNombreProyecto = value; }
        }

        /// <summary>
        /// Propiedad para guardar el zip en memoria
        /// </summary>
        public byte[] Deploy
        {
            // Holds the byte array received from the download completion. The array is stored as
            // received, and the setter raises no notification.
            get { return _deploy; }
            set { _deploy = value; }
        }

        /// <summary>
        /// Propiedad que define si la vista tiene que esperar
        /// </summary>
        public bool IsBusy
        {
            // Setting this raises no PropertyChanged, unlike NodoRoot or Formularios. A binding
            // sees the new value only when it reads the property again.
            get { return bIsBusy; }
            set { bIsBusy = value; }
        }
        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Metodo que arma el FormularioDef
        /// </summary>
        /// <returns>La definicion del formulario</returns>
        public FormularioDef GetFormDefinition()
        {
            // Same result as calling ObtenerFormDefinition directly: a new FormularioDef built
            // from the current tree on every call.
            return ObtenerFormDefinition();
        }

        /// <summary>
        /// Metodo que guarda el formulario
        /// </summary>
        /// <param name="pdefFormulario">El formulario</param>        
        /// <param name="pDiseñoFinalizado">Si se finalizo de diseñar</param>
        public void GuardarForm(FormularioDef pdefFormulario, bool pDiseñoFinalizado,bool pesRealizarActivityEnd)
        {
            // Read first so a missing activity fails before any work. Calling .Value on an empty
            // nullable throws InvalidOperationException, so ActividadSelected must be loaded and
            // carry an activity id.
            var iIdProceso = _actividadSelected.mi_IdActividad.Value;
            // The ProyectoBE is built from IdProyecto and NombreProyecto as they are at the moment
            // of saving.
            var computo = SetProyecto();
            List<string> lstTablas = new List<string>();
            List<string> lstTablasDuplicadas = new List<string>();
            // The duplicate-table check runs on the supplied definition before any save branch.
            // For grids bound to tables A, B, A and A, lstTablas ends as [A, B] and
            // lstTablasDuplicadas as [A].
            CheckGrids(pdefFormulario.Secciones.OfType<Seccion>().ToList(), lstTablas, lstTablasDuplicadas);
            if (lstTablasDuplicadas.Count > 0)
            {
                // The duplicate table names are joined with commas after the localized message, so
                // the example above produces the message, a colon, then "A.". Nothing is sent to
                // the model in that case.
                throw new FunctionalException(string.Format("{0}: {1}.", StringLibraryHelper.GetString("vwDiseñarFormularioView|msgTablaEnMultiplesGrillas"), string.Join(",", lstTablasDuplicadas)));
            }

            // This block only runs for a form that has never been saved. Once
            // _IdformularioOriginal has a value, control always falls through to the branches
            // below.
            if (!_IdformularioOriginal.HasValue)
            {
                // A null selection and the id-less placeholder at index 0 of Formularios are
                // treated alike: no existing form was chosen.
                if (FormularioSelected == null || !FormularioSelected.mi_IdFormulario.HasValue)
                {
                    // Creates a new form: null id, the full definition, true in the sixth position
                    // and the current reuse flag. The early return keeps the later branches from
                    // also saving.
                    _model.SaveFormulario(iIdProceso, null, computo, pdefFormulario, pDiseñoFinalizado, true, _esReutilizarFormulario,pesRealizarActivityEnd);
                    return;
                }
            }

            // Reuse without modification: sends the selected form's id and no definition (null),
            // with false in the sixth position, so the edited tree is not sent.
            if (FormularioSelected != null && _esReutilizarFormulario && !_esModificarFormulario)
            {
                _model.SaveFormulario(iIdProceso, FormularioSelected.mi_IdFormulario, computo, null, pDiseñoFinalizado, false, _esReutilizarFormulario, pesRealizarActivityEnd);
            }
            else if (_esModificarFormulario)
            {
                // Modification: sends the edited definition with a null id, true in the sixth
                // position and reuse forced to false, the same shape as the new-form call except
                // for the reuse flag.
                _model.SaveFormulario(iIdProceso, null, computo, pdefFormulario, pDiseñoFinalizado, true, false, pesRealizarActivityEnd);
            }
            else
            {
                // Remaining case, the update of the stored form: passes _IdformularioOriginal with
                // the definition and false for both flags. _IdformularioOriginal can still be null
                // here when a listed form with an id was selected and neither reuse nor modify was
                // chosen.
                _model.SaveFormulario(iIdProceso, _IdformularioOriginal, computo, pdefFormulario, pDiseñoFinalizado, false, false, pesRealizarActivityEnd);
            }
        }

        /// <summary>
        /// Metodo para obtener si existen controles tipo adjunto en el formulario
        /// </summary>
        /// <param name="pSecciones"></param>
        /// <param name="iControlsExistCount"></param>
        private void ExistControlTypeAdjunto(List<Seccion> pSecciones, ref int iControlsExistCount)
        {
            // Adds one to the by-ref counter for every ArchivoAdjunto control, so the caller must
            // start it at zero to get a count for one form. A null section list, column list or
            // control list at any level is skipped rather than treated as an error.
            if (pSecciones != null)
            {
                foreach (Seccion cSec in pSecciones)
                {
                    if (cSec.Columnas != null)
                    {
                        foreach (Columna cCol in cSec.Columnas)
                        {
                            if (cCol.Controles != null)
                            {
                                foreach (Control cControl in cCol.Controles)
                                {
                                    if (cControl is ArchivoAdjunto)
                                    {
                                        iControlsExistCount++;
                                    }
                                    else
                                        if (cControl is Grilla)
                                        {
                                            Grilla cGrilla = (Grilla)cControl;
                                            // Grids are searched recursively through their own
                                            // sections, sharing the same counter. An attachment
                                            // inside a grid inside a grid is therefore counted
                                            // once, like a top-level one.
                                            ExistControlTypeAdjunto(cGrilla.Secciones.OfType<Seccion>().ToList(), ref iControlsExistCount);
                                        }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Metodo para chequear que a una tabla no se le este haciendo referencia mas de una vez
        /// </summary>
        /// <param name="pSecciones">Las secciones de control de formulario</param>
        /// <param name="plstTablas">Lista a completar</param>
        private void CheckGrids(List<Seccion> pSecciones, List<string> plstTablas, List<string> plstTablasDup)
        {
            // Walks sections, columns and controls, looking only at Grilla controls. The first
            // time a table name appears it goes to plstTablas, and every later appearance adds it
            // to plstTablasDup once. Three grids on table T leave T once in each list.
            if (pSecciones != null)
            {
                foreach (Seccion cSec in pSecciones)
                {
                    if (cSec.Columnas != null)
                    {
                        foreach (Columna cCol in cSec.Columnas)
                        {
                            if (cCol.Controles != null)
                            {
                                foreach (Control cControl in cCol.Controles)
                                {
                                    if (cControl is Grilla)
                                    {
                                        Grilla cGrilla = (Grilla)cControl;
                                        // Grids whose table name is null or empty are ignored, so
                                        // unconfigured grids never count as duplicates of each
                                        // other.
                                        if (!string.IsNullOrEmpty(cGrilla.Tabla))
                                        {
                                            // List<string>.Contains uses ordinal, case-sensitive
                                            // string equality, so names differing only in letter
                                            // case count as different tables.
                                            if (!plstTablas.Contains(cGrilla.Tabla))
                                            {
                                                plstTablas.Add(cGrilla.Tabla);
                                            }
                                            else
                                                if (!plstTablasDup.Contains(cGrilla.Tabla))
                                                {
                                                    // The Contains check keeps each duplicate name
                                                    // listed once, however many extra grids use it, so
                                                    // the error message lists each table once.
                                                    plstTablasDup.Add(cGrilla.Tabla);
                                                }
                                        }

                                        if (cGrilla.Secciones != null)
                                        {
                                            // Nested grid sections share the same two lists, so a
                                            // table used by an outer grid and by a grid inside it
                                            // is reported as a duplicate.
                                            CheckGrids(cGrilla.Secciones.OfType<Seccion>().ToList(), plstTablas, plstTablasDup);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Metodo para el guardado en cache del Deploy
        /// </summary>
        public void DownloadDeploy()
        {
            // ObtenerFormDefinition runs before IsBusy is set. If a Cast method throws a
            // FunctionalException for an unconfigured control, no request is sent and IsBusy keeps
            // its previous value.
            ProyectoBE computo = SetProyecto();            
            _model.DownloadFrontEnd(computo, ObtenerFormDefinition());
            // OnDownloadDeployCompleted sets IsBusy back to false whether or not bytes arrived.
            IsBusy = true;

        }

        /// <summary>
        /// Metodo para la generacion de url de vista preview
        /// </summary>
        public void ObtenerVistaPrevia()
        {
            // Here IsBusy is set before the definition is built, the reverse of DownloadDeploy. A
            // FunctionalException from ObtenerFormDefinition therefore leaves IsBusy true with no
            // request sent.
            ProyectoBE computo = SetProyecto();          
            IsBusy = true;
            _model.GetUrlPreviewForm(computo, ObtenerFormDefinition());
        }

        /// <summary>
        /// Metodo para la obtencion de formularios por proceso
        /// </summary>
        public void ObtenerFormulariosByIdProceso(int pIdProceso)
        {
            // The handler is detached before it is attached, so only one stays attached however
            // often this is called.
            _model.GetFormulariosByIdProcesoCompleted -= new RoutedPropertyChangedEventHandler<ObservableCollection<FormularioBE>>(_model_GetFormulariosByIdProcesoCompleted);
            // The boolean passed as the second argument is sent unchanged to the model. The result
            // arrives in _model_GetFormulariosByIdProcesoCompleted.
            _model.GetFormulariosByIdProcesoCompleted += new RoutedPropertyChangedEventHandler<ObservableCollection<FormularioBE>>(_model_GetFormulariosByIdProcesoCompleted);
            _model.GetFormulariosByIdProceso(pIdProceso,true);
        }

        /// <summary>
        /// Metodo para obtener la definiciòn del formulario seleccionado en la lista
        /// </summary>
        public void ObtenerDefinicionFormularioSelected()
        {
            // Does nothing for no selection or for the placeholder entry, whose mi_IdFormulario is
            // empty. It does not touch _IdformularioOriginal, so loading a listed form for display
            // does not turn the next save into an update of it.
            if (FormularioSelected != null)
            {
                if (FormularioSelected.mi_IdFormulario.HasValue)
                {
                    // The loaded definition is handled by _model_GetFormDefinitionCompleted, which
                    // appends it to NodoRoot.Items instead of replacing what is there.
                    _model.GetFormDefinition(FormularioSelected.mi_IdFormulario.Value);
                }
            }
        }

        /// <summary>
        /// Método para generar la definición de formulario a partir del arbol
        /// </summary>
        public FormularioDef ObtenerFormDefinition()
        {
            // A new definition object is built on every call, so callers can modify the result
            // without affecting the tree or later calls.
            FormularioDef formularioDef = new FormularioDef();
            // Requires the tree to hold a form node at index 0 whose properties are
            // FormularioProperties. Otherwise the indexer or the null from the as-cast makes the
            // next line throw.
            FormularioProperties formProp = NodoRoot.Items[0].ControlProperties as FormularioProperties;
            formularioDef.Nombre = formProp.Name;
            formularioDef.Titulo = formProp.Titulo;
            // IdFormulario is assigned only when the form has been stored before. For a new form
            // it keeps whatever value FormularioDef gives it by default.
            if (_IdformularioOriginal != null && _IdformularioOriginal.HasValue)
            {
                formularioDef.IdFormulario = _IdformularioOriginal.Value;
            }
            // The attachment flag travels as its string form. CastFormDefinitionBEtoFormularioItem
            // parses it back with Convert.ToBoolean, so true becomes "True" and then true again.
            formularioDef.Adjunto = NodoRoot.Items[0].AdjuntoLabel.ToString();
            formularioDef.EvitaHacerActivityEnd = NodoRoot.Items[0].EvitaHacerActivityEnd;
            formularioDef.CompatibilidadMobile = NodoRoot.Items[0].CompatibilidadMobile;
            // Only the form node's direct children of section type become sections.
            // ObtenerSecciones skips anything else placed directly under the form node.
            formularioDef.Secciones = ObtenerSecciones(NodoRoot.Items[0]);
            return formularioDef;
        }

        /// <summary>
        /// Metodo para obtener las secciones a agregar en el healper de comboBox
        /// </summary>
        /// <param name="IncluirTextBox">Bool para indicar si incluira Textbox</param>
        /// <param name="pKey">Para excluir el propio control que invoca al Helper</param>
        /// <returns>Colección de Seccion como secciones con combobox y textbox</returns>
        public ObservableCollection<Seccion> ObtenerComboBoxTodos(bool IncluirTextBox, Guid pKey)
        {
            // Builds a reduced copy of the form for a picker: the combos (and, on request, text
            // boxes) other than the control identified by pKey, grouped by the section they appear
            // in.
            ObservableCollection<Seccion> secciones = new ObservableCollection<Seccion>();
            // An empty tree or a null root returns an empty collection and does not throw.
            if (NodoRoot != null && NodoRoot.Items.Count > 0)
            {
                foreach (FormularioItem tmpItemSeccion in NodoRoot.Items[0].Items)
                {
                    if (tmpItemSeccion.ControlType == DiseñarFormulario_TipoControl.Seccion)
                    {
                        // Each designer section maps to one Seccion with a single synthetic
                        // column. All matching controls from every real column of the section are
                        // collected into that one column, so original column placement is lost.
                        Seccion wSeccion = new Seccion();
                        wSeccion.Nombre = tmpItemSeccion.ControlLabel;
                        // The direct cast to SectionProperties throws InvalidCastException if a
                        // section node carries another properties type, unlike the as-casts used
                        // in ObtenerSecciones.
                        wSeccion.Key = ((SectionProperties)tmpItemSeccion.ControlProperties).KEY;
                        wSeccion.Columnas = new ObservableCollection<Columna>();
                        wSeccion.Columnas.Add(new Columna());
                        wSeccion.Columnas[0].Controles = new ObservableCollection<Control>();
                        foreach (FormularioItem tmpItemColumna in tmpItemSeccion.Items)
                        {
                            if (tmpItemColumna.ControlType == DiseñarFormulario_TipoControl.Columna)
                            {
                                foreach (FormularioItem tmpItemControl in tmpItemColumna.Items)
                                {
                                    // Reset for every control, so a control whose properties have
                                    // no KEY property is compared as Guid.Empty. With a pKey of
                                    // Guid.Empty such a control would be excluded.
                                    var pKeyValue = System.Guid.Empty;
                                    if (tmpItemControl.ControlType == DiseñarFormulario_TipoControl.ListaDesplegable)
                                    {
                                        // Reflection reads KEY because ControlProperties is not
                                        // typed to expose it here. GetValue unboxes to Guid, so a
                                        // KEY property of another type would throw.
                                        if (tmpItemControl.ControlProperties.GetType().GetProperty("KEY") != null)
                                        {
                                            pKeyValue = (Guid)tmpItemControl.ControlProperties.GetType().GetProperty("KEY").GetValue(tmpItemControl.ControlProperties, null);
                                        }

                                        //validar que no sea el mismo combobox
                                        if (pKeyValue.ToString() != pKey.ToString())
                                        {
                                            // Built with realizarControlException false, so a
                                            // combo without a configured list still appears in the
                                            // picker instead of aborting the listing.
                                            wSeccion.Columnas[0].Controles.Add(CastComboPropertiesToComboBE(tmpItemControl, false));
                                        }
                                    }
                                    else
                                        if (tmpItemControl.ControlType == DiseñarFormulario_TipoControl.Grilla)
                                        {
                                            // For a grid, the entities stored in its configuration
                                            // are searched recursively. Combos and text boxes
                                            // found inside it are added to this section's
                                            // synthetic column, so grid contents appear under the
                                            // section containing the grid.
                                            GridProperties gridProp = (GridProperties)tmpItemControl.ControlProperties;
                                            if (gridProp.Configuracion.ConfigGrilla != null && gridProp.Configuracion.ConfigGrilla.Secciones != null)
                                            {
                                                foreach (Seccion item in gridProp.Configuracion.ConfigGrilla.Secciones)
                                                {
                                                    ObtenerComboBoxGrilla(item.Columnas, wSeccion, pKey, IncluirTextBox);
                                                }
                                            }
                                        }
                                    // This is a separate if, not part of the combo/grid chain. A
                                    // text box is included only when IncluirTextBox is true and
                                    // its key differs from pKey, so the caller's own text box
                                    // never lists itself.
                                    if (IncluirTextBox && tmpItemControl.ControlType == DiseñarFormulario_TipoControl.CajaTexto)
                                    {
                                        //validar que no sea el mismo textbox                                        
                                        if (tmpItemControl.ControlProperties.GetType().GetProperty("KEY") != null)
                                        {
                                            pKeyValue = (Guid)tmpItemControl.ControlProperties.GetType().GetProperty("KEY").GetValue(tmpItemControl.ControlProperties, null);
                                        }

                                        if (pKeyValue.ToString() != pKey.ToString())
                                        {
                                           // Text boxes are converted with the same mapping used
                                           // when saving, so the picker shows the same entity a
                                           // saved form would contain.
                                           wSeccion.Columnas[0].Controles.Add(CastTextBoxPropertiesToTextBoxBE(tmpItemControl));
                                        }
                                    }
                                }
                            }
                        }
                        // Sections with no matching controls are left out, so the result can have
                        // fewer entries than the form has sections.
                        if (wSeccion.Columnas[0].Controles.Count > 0)
                            secciones.Add(wSeccion);
                    }
                }
            }
            // A new collection each call. Top-level combos and text boxes are converted into new
            // entities, while controls found inside grids are the stored objects themselves.
            return secciones;
        }

        /// <summary>
        /// Metodo recursivo para obtener los combobox de una grilla en forma recursiva
        /// </summary>
        /// <param name="columnas">Collection de columnas</param>
        /// <param name="wSeccion">Collection de secciones</param>
        /// <param name="pKey">Para excluir el propio control que invoca al Helper</param>
        /// <param name="IncluirTextBox">Bool para indicar si incluira Textbox</param>
        public static void ObtenerComboBoxGrilla(ObservableCollection<Columna> columnas, Seccion wSeccion, System.Guid pKey, bool IncluirTextBox)
        {
            // Unlike ObtenerComboBoxTodos, this works on control entities already stored in a
            // grid's configuration, not on designer nodes. Each column's Controles must be
            // non-null, since it is enumerated without a check.
            foreach (Columna col in columnas)
            {
                foreach (Control control in col.Controles)
                {
                    if (control.TipoDeControl == TipoControl.Combo && control.Key != pKey)
                    {
                        // Adds the existing entity object, not a converted copy, into the first
                        // column of the target section.
                        wSeccion.Columnas[0].Controles.Add(control);
                    }
                    else
                        if (control.TipoDeControl == TipoControl.Grilla)
                        {
                            // Nested grids are searched depth-first with the same pKey and flag,
                            // so combos at any nesting depth end up flattened into the one target
                            // column.
                            foreach (Seccion item in ((Grilla)control).Secciones)
                            {
                                ObtenerComboBoxGrilla(item.Columnas, wSeccion, pKey, IncluirTextBox);
                            }
                        }
                    // Evaluated independently of the combo/grid chain, mirroring the text-box rule
                    // in ObtenerComboBoxTodos: only when IncluirTextBox is true and the key
                    // differs from pKey.
                    if (IncluirTextBox && control.TipoDeControl == TipoControl.TextBox && control.Key != pKey)
                    {
                        wSeccion.Columnas[0].Controles.Add(control);
                    }
                }
            }
        }

        /// <summary>
        /// Metodo para transformar un FormularioItem en una lista de Seccion
        /// </summary>
        /// <param name="pItemFormPadre">Formulario a transformar</param>
        /// <returns>Lista de Secciones</returns>
        public ObservableCollection<Seccion> ObtenerSecciones(FormularioItem pItemFormPadre)
        {
            // Returns one Seccion per section-type child of the given node, in tree order.
            // Children of other types are skipped.
            ObservableCollection<Seccion> wLstSecciones = new ObservableCollection<Seccion>();
            foreach (FormularioItem tmpItemSeccion in pItemFormPadre.Items)
            {
                if (tmpItemSeccion.ControlType == DiseñarFormulario_TipoControl.Seccion)
                {
                    // The section's name comes from its properties' Descripcion, not from the node
                    // label that ObtenerComboBoxTodos uses. A section without SectionProperties
                    // makes the following line throw.
                    SectionProperties tmpSectionProp = tmpItemSeccion.ControlProperties as SectionProperties;
                    Seccion wSeccion = new Seccion();
                    wSeccion.Nombre = tmpSectionProp.Descripcion;
                    wSeccion.Key = tmpSectionProp.KEY;
                    // Columns are built recursively through ObtenerColumnas, which in turn builds
                    // the controls.
                    wSeccion.Columnas = ObtenerColumnas(tmpItemSeccion);
                    wLstSecciones.Add(wSeccion);
                }
            }
            return wLstSecciones;
        }

        /// <summary>
        /// Metodo para transformar un FormularioItem en  una lista de columnas
        /// </summary>
        /// <param name="pItemSeccion">Grupo a transformar</param>
        /// <returns>Lista de Columnas</returns>
        public ObservableCollection<Columna> ObtenerColumnas(FormularioItem pItemSeccion)
        {
            // Only children of column type are converted. Their width percentage is copied
            // unchanged, with no check that widths in a section add up to any total.
            ObservableCollection<Columna> wLstColumnas = new ObservableCollection<Columna>();
            foreach (FormularioItem tmpItemColumna in pItemSeccion.Items)
            {
                if (tmpItemColumna.ControlType == DiseñarFormulario_TipoControl.Columna)
                {
                    ColumnProperties tmpColProp = tmpItemColumna.ControlProperties as ColumnProperties;
                    Columna wColumna = new Columna();
                    wColumna.Nombre = tmpColProp.Descripcion;
                    wColumna.AnchoPorcentaje = tmpColProp.AnchoPorcentaje;
                    // Controls of a top-level column are built with bGrilla false, so InsideGrid
                    // is false for all of them.
                    wColumna.Controles = ObtenerControles(tmpItemColumna, false);
                    wLstColumnas.Add(wColumna);
                }
            }
            return wLstColumnas;
        }

        /// <summary>
        /// Metodo para transformar un FormularioItem en  una lista de Controles
        /// </summary>
        /// <param name="pItemColumna">Columna a transformar</param>
        /// <returns>Lista de Controles</returns>
        public static ObservableCollection<Control> ObtenerControles(FormularioItem pItemColumna,bool bGrilla)
        {
            // Converts each child node by its designer control type, in order. The public static
            // signature lets it run without an instance, with bGrilla choosing the InsideGrid
            // value.
            ObservableCollection<Control> wLstControles = new ObservableCollection<Control>();
            foreach (FormularioItem tmpItemControl in pItemColumna.Items)
            {
                Control wControl = null;
                // A node type with no case here leaves wControl null and is silently dropped from
                // the definition.
                switch (tmpItemControl.ControlType)
                {
                    case DiseñarFormulario_TipoControl.CajaTexto:
                        // Any Cast method can throw a FunctionalException for an unconfigured
                        // grid, search, combo or multi-select. That aborts the whole build, so no
                        // partial definition is returned.
                        wControl = CastTextBoxPropertiesToTextBoxBE(tmpItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.Etiqueta:
                        wControl = CastLabelPropertiesToLabelBE(tmpItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.Calendario:
                        wControl = CastCalendarPropertiesToSelectorFechaBE(tmpItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.Grilla:
                        wControl = CastGridPropertiesToGrillaBE(tmpItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.ControlBusqueda:                        
                        wControl = CastSearchPropertiesToBusquedaBE(tmpItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.AdjuntoPorItem:
                        wControl = CastFileUploadPropertiesToArchivoAdjuntoBE(tmpItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.ListaDesplegable:
                        // Both combo kinds are validated here (true): a combo or multi-select with
                        // no fixed or dynamic list stops the definition from being built.
                        wControl = CastComboPropertiesToComboBE(tmpItemControl, true);
                        break;
                    case DiseñarFormulario_TipoControl.ListaDesplegableMultiSeleccion:
                        wControl = CastComboPropertiesToComboMultiSelectBE(tmpItemControl, true);
                        break;
                    case DiseñarFormulario_TipoControl.CheckBox:
                        wControl = CastCheckBoxPropToCheckBoxBE(tmpItemControl);
                        break;
                }

                if (wControl != null)
                {
                    // The flag is stamped after conversion, so every kept control gets the
                    // caller's InsideGrid value whatever its type.
                    wControl.InsideGrid = bGrilla;

                    wLstControles.Add(wControl);
                }
            }
            return wLstControles;
        }

        /// <summary>
        /// Metodo para crear la entidad que se obtiene para la actividad seleccionada
        /// </summary>
        public void ObtenerActividad()
        {
            // An empty ActividadBE is sent as the query parameter. The handler is detached before
            // it is attached, so only one stays attached however often this is called.
            ActividadBE actividad = new ActividadBE();
            _actividadModel.GetActividadByParamCompleted -= new RoutedPropertyChangedEventHandler<ActividadBE>(_actividadModel_GetActividadByParamCompleted);
            _actividadModel.GetActividadByParamCompleted += new RoutedPropertyChangedEventHandler<ActividadBE>(_actividadModel_GetActividadByParamCompleted);
            _actividadModel.GetActividadByParam(actividad);
        }

        /// <summary>
        /// Metodo para capturar evento de obtencion completada de actividad
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">La actividad obtenida</param>
        private void _actividadModel_GetActividadByParamCompleted(object sender, RoutedPropertyChangedEventArgs<ActividadBE> e)
        {
            // Assigned through the property, so bindings to ActividadSelected are notified before
            // the form request below is issued.
            ActividadSelected = e.NewValue;
            // When the activity already has a form, the id is stored first so later saves and
            // definitions refer to it. The definition request is then started, and its result is
            // handled by _model_GetFormDefinitionCompleted.
            if (e.NewValue.mi_IdFormulario != null && e.NewValue.mi_IdFormulario.HasValue)
            {
                _IdformularioOriginal = e.NewValue.mi_IdFormulario.Value;
                _model.GetFormDefinition((e.NewValue.mi_IdFormulario.Value));
            }
            if (GetActividadCompleted != null)
            {
                // Raised with a null old value and the received activity, whether or not a form
                // definition was requested. Because the next line reads
                // e.NewValue.mi_IdFormulario, a null result throws before reaching it.
                GetActividadCompleted(this, new RoutedPropertyChangedEventArgs<ActividadBE>(null, e.NewValue));
            }
        }

        /// <summary>
        /// Método para automapear todos los atributos a partir del id de proceso
        /// </summary>
        public void ObtenerAtributos()
        {
            // The process id comes from App.IdProceso, not from the activity loaded by
            // ObtenerActividad.
            AtributoBE pParams = new AtributoBE();
            pParams.mi_IdProceso = App.IdProceso;
            _atributoModel = new AtributoModel();
            // The model's attribute cache is cleared before the new load request is sent.
            _atributoModel.ClearAtributosCache();
            _atributoModel.GetAllAtributesByProcesoByOrigenDatosTabla(pParams);
        }
        #endregion

        #region Metodos Privados

        /// <summary>
        /// Metodo que completa la entidad textbox
        /// </summary>
        /// <param name="pitemControl">Control a castear</param>
        /// <returns>Control textbox completado</returns>
        private static TextBox CastTextBoxPropertiesToTextBoxBE(FormularioItem pitemControl)
        {
            // Maps the text-box node's TexboxProperties to a TextBox entity. Nombre and
            // Descripcion both take the designer description. ComentarioConfig, OrigenDatos and
            // AtributoCampo must be present and the attribute id must have a value, or the
            // property reads throw.
            TextBox wCajaTextoBE = new TextBox();
            wCajaTextoBE = wCajaTextoBE as TextBox;
            wCajaTextoBE.TipoDeControl = TipoControl.TextBox;                    
            TexboxProperties wCtrlCajaTexto = pitemControl.ControlProperties as TexboxProperties;                    
            wCajaTextoBE.Comentario = wCtrlCajaTexto.ComentarioConfig.Comentario;
            wCajaTextoBE.Descripcion = wCtrlCajaTexto.Descripcion;
            wCajaTextoBE.Nombre = wCtrlCajaTexto.Descripcion;
            wCajaTextoBE.Requerido = wCtrlCajaTexto.Requerido;
            wCajaTextoBE.SoloLectura = wCtrlCajaTexto.SoloLectura;
            wCajaTextoBE.MultiLinea = wCtrlCajaTexto.Multilinea;
            wCajaTextoBE.VisibilidadCondicionada = wCtrlCajaTexto.VisibilidadCondicionada;
            wCajaTextoBE.Formula = wCtrlCajaTexto.Formulas;
            wCajaTextoBE.MaxLength = wCtrlCajaTexto.MaxLength;
            // The key is copied as it is, without the Guid.Empty replacement that the combo,
            // multi-select and check box mappings perform.
            wCajaTextoBE.Key = wCtrlCajaTexto.KEY;
                    
            // The properties' separate table and attribute objects are flattened into one
            // OrigenDeDatos. CastColumnaBEToColumnaControl splits it back, reusing IdOrigenDatos
            // as both the table id and the attribute's table id.
            OrigenDeDatos wOrigenDeDatos = new OrigenDeDatos();
            wOrigenDeDatos.IdOrigenDatos = wCtrlCajaTexto.OrigenDatos.mi_IdOrigenDeDatosTabla;
            wOrigenDeDatos.OrigenDatos = wCtrlCajaTexto.OrigenDatos.msz_NombreTabla;
            wOrigenDeDatos.IdAtributoCampo = wCtrlCajaTexto.AtributoCampo.mi_IdAtributo.Value;
            wOrigenDeDatos.AtributoCampo = wCtrlCajaTexto.AtributoCampo.msz_Nombre;
            wOrigenDeDatos.TipoDato = wCtrlCajaTexto.AtributoCampo.msz_TipoDeDato;
            wCajaTextoBE.OrigenDatos = wOrigenDeDatos;

            //for use with non web services mapping
            if (wCtrlCajaTexto.Validaciones != null && wCtrlCajaTexto.Validaciones.GetType() != typeof(Validacion))
            {
                // Copied only when it is non-null and its runtime type is something other than
                // Validacion itself. A subclass instance passes, while a plain Validacion instance
                // leaves ValidacionControl unset.
                wCajaTextoBE.ValidacionControl = wCtrlCajaTexto.Validaciones;
            }

            return wCajaTextoBE;
        }

        /// <summary>
        /// Metodo para castear un combo properties a ComboBE
        /// </summary>
        /// <param name="pitemComboControl">ComboProperties a castear</param>
        /// <param name="realizarControlException">realizarControlException</param>
        /// <returns>ComboBE resultante</returns>
        public static Combo CastComboPropertiesToComboBE(FormularioItem pitemComboControl, bool realizarControlException)
        {
            // Maps ComboProperties to a Combo entity. ObtenerControles calls it with
            // realizarControlException true when building the definition, and ObtenerComboBoxTodos
            // with false when listing pickers.
            Combo wComboBoxBE = new Combo();
            wComboBoxBE.TipoDeControl = TipoControl.Combo;
            ComboProperties wCtrlCombo = pitemComboControl.ControlProperties as ComboProperties;
            wComboBoxBE.Comentario = wCtrlCombo.ComentarioConfig.Comentario;
            wComboBoxBE.Descripcion = wCtrlCombo.Descripcion;
            wComboBoxBE.Nombre = wCtrlCombo.Descripcion;
            wComboBoxBE.Requerido = wCtrlCombo.Requerido;
            wComboBoxBE.SoloLectura = wCtrlCombo.SoloLectura;
            wComboBoxBE.VisibilidadCondicionada = wCtrlCombo.VisibilidadCondicionada;
            // An empty key is replaced and written back into the properties object, not just the
            // entity. A new combo therefore receives, say, key G on its first conversion and keeps
            // G on every later one.
            if (wCtrlCombo.KEY == System.Guid.Empty)
            {
                wCtrlCombo.KEY = System.Guid.NewGuid();
            }
            wComboBoxBE.Key = wCtrlCombo.KEY;
            OrigenDeDatos wOrigenDeDatos = new OrigenDeDatos();
            wOrigenDeDatos.IdOrigenDatos = wCtrlCombo.OrigenDatos.mi_IdOrigenDeDatosTabla;
            wOrigenDeDatos.OrigenDatos = wCtrlCombo.OrigenDatos.msz_NombreTabla;
            wOrigenDeDatos.IdAtributoCampo = wCtrlCombo.AtributoCampo.mi_IdAtributo.Value;
            wOrigenDeDatos.AtributoCampo = wCtrlCombo.AtributoCampo.msz_Nombre;
            wOrigenDeDatos.TipoDato = wCtrlCombo.AtributoCampo.msz_TipoDeDato;
            wComboBoxBE.OrigenDatos = wOrigenDeDatos;
            wComboBoxBE.ConfiguracionLista = wCtrlCombo.ConfiguracionLista;
            // Validation only when requested. A combo whose configuration is null, or has neither
            // a dynamic nor a fixed list, fails with the localized message followed by the combo's
            // description.
            if (realizarControlException)
            {
                if (wComboBoxBE.ConfiguracionLista == null || (wComboBoxBE.ConfiguracionLista.ListaDinamica == null && wComboBoxBE.ConfiguracionLista.ListaFija == null))
                {
                    throw new FunctionalException(string.Format("{0} {1}", StringLibraryHelper.GetString("vwDiseñarFormularioView|errorConfigurarListaDesplegable"), wComboBoxBE.Descripcion));
                }
            }

            // When both lists are present the dynamic list wins. When neither is (possible only
            // without validation), TipoDeLista keeps the entity's default.
            if (wComboBoxBE.ConfiguracionLista != null && wComboBoxBE.ConfiguracionLista.ListaDinamica != null)
            {
                wComboBoxBE.TipoDeLista = TipoLista.ListaDinamica;
            }
            else if (wComboBoxBE.ConfiguracionLista != null && wComboBoxBE.ConfiguracionLista.ListaFija != null)
            {
                wComboBoxBE.TipoDeLista = TipoLista.ListaFija;
            }

            //for use with non web services mapping
            if (wCtrlCombo.Validaciones != null && wCtrlCombo.Validaciones.GetType() != typeof(Validacion))
            {
                wComboBoxBE.ValidacionControl = wCtrlCombo.Validaciones;
            }

            // Sort order is copied last and unchanged. It is the same value
            // CastColumnaBEToColumnaControl copies back into ComboProperties.
            wComboBoxBE.Ordenamiento = wCtrlCombo.Ordenamiento;

            return wComboBoxBE;
        }

        /// <summary>
        /// Metodo para castear un CheckBoxProperties a CheckBoxBE
        /// </summary>
        /// <param name="pCheckBoxControl">CheckBoxProperties a castear</param>
        /// <returns>CheckBoxBE Completado</returns>
        public static CheckBox CastCheckBoxPropToCheckBoxBE(FormularioItem pCheckBoxControl)
        {
            // Maps CheckBoxProperties to a CheckBox entity. Unlike text boxes and combos, no
            // validations are copied, which matches the reverse mapping that also sets none.
            CheckBox wCheckBoxBE = new CheckBox() { TipoDeControl = TipoControl.CheckBox };
            CheckBoxProperties wCtrlCheckBox = pCheckBoxControl.ControlProperties as CheckBoxProperties;
            wCheckBoxBE.Comentario = wCtrlCheckBox.ComentarioConfig.Comentario;
            wCheckBoxBE.Descripcion = wCtrlCheckBox.Descripcion;
            wCheckBoxBE.Nombre = wCtrlCheckBox.Descripcion;
            wCheckBoxBE.Requerido = wCtrlCheckBox.Requerido;
            wCheckBoxBE.SoloLectura = wCtrlCheckBox.SoloLectura;
            wCheckBoxBE.VisibilidadCondicionada = wCtrlCheckBox.VisibilidadCondicionada;

            // Same write-back as for combos: an empty key gets a new Guid stored in the
            // properties, so repeated conversions return a stable key.
            if (wCtrlCheckBox.KEY == System.Guid.Empty)
            {
                wCtrlCheckBox.KEY = System.Guid.NewGuid();
            }
            wCheckBoxBE.Key = wCtrlCheckBox.KEY;

            // Data source fields come from OrigenDatos and AtributoCampo. The attribute id must
            // have a value or .Value throws InvalidOperationException.
            OrigenDeDatos wOrigenDeDatos = new OrigenDeDatos();
            wOrigenDeDatos.IdOrigenDatos = wCtrlCheckBox.OrigenDatos.mi_IdOrigenDeDatosTabla;
            wOrigenDeDatos.OrigenDatos = wCtrlCheckBox.OrigenDatos.msz_NombreTabla;
            wOrigenDeDatos.IdAtributoCampo = wCtrlCheckBox.AtributoCampo.mi_IdAtributo.Value;
            wOrigenDeDatos.AtributoCampo = wCtrlCheckBox.AtributoCampo.msz_Nombre;
            wOrigenDeDatos.TipoDato = wCtrlCheckBox.AtributoCampo.msz_TipoDeDato;
            wCheckBoxBE.OrigenDatos = wOrigenDeDatos;
            
            return wCheckBoxBE;
        }

        /// <summary>
        /// Metodo para castear un combo properties multiseleccion a ComboMultiSelectBE
        /// </summary>
        /// <param name="pitemComboControl">ComboMultiSelectProperties a castear</param>
        /// <returns>ComboMultiSelectBE resultante</returns>
        private static ComboMultiSelect CastComboPropertiesToComboMultiSelectBE(FormularioItem pitemComboControl, bool realizarControlException)
        {
            // Maps ComboMultiSelectProperties to a ComboMultiSelect entity. It reuses the combo
            // rules for description, flags and key write-back, and also fills a destination
            // description.
            ComboMultiSelect wComboMultiSelectBE = new ComboMultiSelect();
            wComboMultiSelectBE.TipoDeControl = TipoControl.ComboMultiSelect;
            ComboMultiSelectProperties wCtrlCombo = pitemComboControl.ControlProperties as ComboMultiSelectProperties;
            wComboMultiSelectBE.Comentario = wCtrlCombo.ComentarioConfig.Comentario;
            wComboMultiSelectBE.Descripcion = wCtrlCombo.Descripcion;
            wComboMultiSelectBE.Nombre = wCtrlCombo.Descripcion;
            wComboMultiSelectBE.Requerido = wCtrlCombo.Requerido;
            wComboMultiSelectBE.SoloLectura = wCtrlCombo.SoloLectura;
            wComboMultiSelectBE.VisibilidadCondicionada = wCtrlCombo.VisibilidadCondicionada;
            if (wCtrlCombo.KEY == System.Guid.Empty)
            {
                wCtrlCombo.KEY = System.Guid.NewGuid();
            }
            wComboMultiSelectBE.Key = wCtrlCombo.KEY;

            OrigenDeDatos wOrigenDeDatos = new OrigenDeDatos();
            // The source is read from the primary entity and its key attribute, not from
            // OrigenDatos and AtributoCampo as in the single combo. The reverse mapping writes it
            // back to the same two members.
            wOrigenDeDatos.IdOrigenDatos = wCtrlCombo.EntidadPrimaria.mi_IdOrigenDeDatosTabla;
            wOrigenDeDatos.OrigenDatos = wCtrlCombo.EntidadPrimaria.msz_NombreTabla;
            wOrigenDeDatos.IdAtributoCampo = wCtrlCombo.EntidadPrimariaClave.mi_IdAtributo.Value;
            wOrigenDeDatos.AtributoCampo = wCtrlCombo.EntidadPrimariaClave.msz_Nombre;
            wOrigenDeDatos.TipoDato = wCtrlCombo.EntidadPrimariaClave.msz_TipoDeDato;
            wComboMultiSelectBE.OrigenDatos = wOrigenDeDatos;

            // The destination is copied field by field into a new DestinoDeDatos, while the
            // reverse mapping puts the entity's DestinoDatos object itself back into the
            // properties. Destino and its ConfigDestinoDeDatos must be non-null.
            DestinoDeDatos wDestinoDeDatos = new DestinoDeDatos();
            wDestinoDeDatos.IdOrigenDatos = wCtrlCombo.Destino.ConfigDestinoDeDatos.IdOrigenDatos;
            wDestinoDeDatos.OrigenDatos = wCtrlCombo.Destino.ConfigDestinoDeDatos.OrigenDatos;
            wDestinoDeDatos.ClaveExternaIdAtributo = wCtrlCombo.Destino.ConfigDestinoDeDatos.ClaveExternaIdAtributo;
            wDestinoDeDatos.ClaveExternaNombre = wCtrlCombo.Destino.ConfigDestinoDeDatos.ClaveExternaNombre;
            wDestinoDeDatos.ClaveExternaTipoDeDato = wCtrlCombo.Destino.ConfigDestinoDeDatos.ClaveExternaTipoDeDato;
            wDestinoDeDatos.CampoValorIdAtributo = wCtrlCombo.Destino.ConfigDestinoDeDatos.CampoValorIdAtributo;
            wDestinoDeDatos.CampoValorNombre = wCtrlCombo.Destino.ConfigDestinoDeDatos.CampoValorNombre;
            wDestinoDeDatos.CampoValorTipoDeDato = wCtrlCombo.Destino.ConfigDestinoDeDatos.CampoValorTipoDeDato;

            wComboMultiSelectBE.DestinoDatos = wDestinoDeDatos;
            wComboMultiSelectBE.ConfiguracionLista = wCtrlCombo.ConfiguracionLista;

            // Same list check as for single combos, with the same localized message.
            // ObtenerControles always passes true here.
            if (realizarControlException)
            {
                if (wComboMultiSelectBE.ConfiguracionLista == null || (wComboMultiSelectBE.ConfiguracionLista.ListaDinamica == null && wComboMultiSelectBE.ConfiguracionLista.ListaFija == null))
                {
                    throw new FunctionalException(string.Format("{0} {1}", StringLibraryHelper.GetString("vwDiseñarFormularioView|errorConfigurarListaDesplegable"), wComboMultiSelectBE.Descripcion));
                }
            }

            // Reads ConfiguracionLista without a null check. With validation enabled, the check
            // above has already ruled out a null configuration. The dynamic list again takes
            // precedence over the fixed one.
            if (wComboMultiSelectBE.ConfiguracionLista.ListaDinamica != null)
            {
                wComboMultiSelectBE.TipoDeLista = TipoLista.ListaDinamica;
            }
            else if (wComboMultiSelectBE.ConfiguracionLista.ListaFija != null)
            {
                wComboMultiSelectBE.TipoDeLista = TipoLista.ListaFija;
            }

            //for use with non web services mapping
            if (wCtrlCombo.Validaciones != null && wCtrlCombo.Validaciones.GetType() != typeof(Validacion))
            {
                wComboMultiSelectBE.ValidacionControl = wCtrlCombo.Validaciones;
            }

            wComboMultiSelectBE.Ordenamiento = wCtrlCombo.Ordenamiento;

            return wComboMultiSelectBE;
        }

        /// <summary>
        /// Metodo para castear un CalendarProperties a SelectorFechaBE
        /// </summary>
        /// <param name="pitemSelectorFechaControl">CalendarProperties a castear</param>
        /// <returns>SelectorFechaBE Completado</returns>
        private static SelectorFecha CastCalendarPropertiesToSelectorFechaBE(FormularioItem pitemSelectorFechaControl)
        {
            // Maps CalendarProperties to a SelectorFecha entity. The key is copied without
            // replacing Guid.Empty.
            SelectorFecha wSelectorFechaBE = new SelectorFecha();
            wSelectorFechaBE.TipoDeControl = TipoControl.SelectorFecha;
            CalendarProperties wCtrlCalendar = pitemSelectorFechaControl.ControlProperties as CalendarProperties;
            wSelectorFechaBE.Comentario = wCtrlCalendar.ComentarioConfig.Comentario;
            wSelectorFechaBE.Descripcion = wCtrlCalendar.Descripcion;
            wSelectorFechaBE.Nombre = wCtrlCalendar.Descripcion;
            wSelectorFechaBE.Requerido = wCtrlCalendar.Requerido;
            wSelectorFechaBE.SoloLectura = wCtrlCalendar.SoloLectura;
            // A default equal to the localized "today" text is stored as the fixed token "HOY",
            // and any other text passes through unchanged. CastColumnaBEToColumnaControl turns
            // "HOY" back into the localized text, so the stored value does not depend on the UI
            // language.
            string lHoy = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|calendarDefaultValueHOY");
            if (wCtrlCalendar.DefaultValue == lHoy)
            {
                wSelectorFechaBE.DefaultValue = "HOY";
            }
            else
            {
                wSelectorFechaBE.DefaultValue = wCtrlCalendar.DefaultValue;
            }
            wSelectorFechaBE.VisibilidadCondicionada = wCtrlCalendar.VisibilidadCondicionada;
            wSelectorFechaBE.Key = wCtrlCalendar.KEY; 
            
            // Same flattening of table and attribute as for text boxes. A missing attribute id
            // throws here.
            OrigenDeDatos wOrigenDeDatos = new OrigenDeDatos();
            wOrigenDeDatos.IdOrigenDatos = wCtrlCalendar.OrigenDatos.mi_IdOrigenDeDatosTabla;
            wOrigenDeDatos.OrigenDatos = wCtrlCalendar.OrigenDatos.msz_NombreTabla;
            wOrigenDeDatos.IdAtributoCampo = wCtrlCalendar.AtributoCampo.mi_IdAtributo.Value;
            wOrigenDeDatos.AtributoCampo = wCtrlCalendar.AtributoCampo.msz_Nombre;
            wOrigenDeDatos.TipoDato = wCtrlCalendar.AtributoCampo.msz_TipoDeDato;
            wSelectorFechaBE.OrigenDatos = wOrigenDeDatos;
            //for use with non web services mapping
            if (wCtrlCalendar.Validaciones != null && wCtrlCalendar.Validaciones.GetType() != typeof(Validacion))
            {
                // Same rule as for the other controls: only a non-null value whose runtime type is
                // not exactly Validacion is copied.
                wSelectorFechaBE.ValidacionControl = wCtrlCalendar.Validaciones;
            }

            return wSelectorFechaBE;
        }

        /// <summary>
        /// Metodo para castear un LabelProperties a LabelBE
        /// </summary>
        /// <param name="pitemLabelControl">LabelProperties a castear</param>
        /// <returns>LabelBE Completado</returns>
        private static Label CastLabelPropertiesToLabelBE(FormularioItem pitemLabelControl)
        {
            // Labels carry only key, description and conditional visibility: no data source,
            // comment, requirement or validation is mapped in either direction.
            Label wEtiquetaBE = new Label() { TipoDeControl = TipoControl.Label };
            LabelProperties wCtrlEtiqueta = pitemLabelControl.ControlProperties as LabelProperties;
            wEtiquetaBE.Key = wCtrlEtiqueta.KEY;
            wEtiquetaBE.Descripcion = wCtrlEtiqueta.Descripcion;
            wEtiquetaBE.VisibilidadCondicionada = wCtrlEtiqueta.VisibilidadCondicionada;
            return wEtiquetaBE;
        }

        /// <summary>
        /// Metodo para castear un GridProperties a GrillaBE
        /// </summary>
        /// <param name="pitemGrillaControl">GridProperties a castear</param>
        /// <returns>GrillaBE Completado</returns>
        private static Grilla CastGridPropertiesToGrillaBE(FormularioItem pitemGrillaControl)
        {
            // Maps GridProperties to a Grilla entity. Grids without a configured ConfigGrilla stop
            // the whole definition build with a localized error that does not name the grid.
            Grilla wGrillaBE = new Grilla() { TipoDeControl = TipoControl.Grilla };
            GridProperties wCtrlGrid = pitemGrillaControl.ControlProperties as GridProperties;
            // The comment is read before the configuration check, so a missing ComentarioConfig
            // throws NullReferenceException even for an otherwise valid grid.
            wGrillaBE.Comentario = wCtrlGrid.ComentarioConfig.Comentario;
            if (wCtrlGrid.Configuracion.ConfigGrilla == null)
            {
                throw new FunctionalException(StringLibraryHelper.GetString("vwDiseñarFormularioView|errorConfigurarGrilla"));
            }

            // After the check, table ids, key fields, destination tables and displayed fields are
            // copied one by one from the stored configuration grid.
            wGrillaBE.Key = wCtrlGrid.KEY;
            wGrillaBE.IdTabla = wCtrlGrid.Configuracion.ConfigGrilla.IdTabla;
            wGrillaBE.AtrId = wCtrlGrid.Configuracion.ConfigGrilla.AtrId;
            wGrillaBE.Tabla = wCtrlGrid.Configuracion.ConfigGrilla.Tabla;
            wGrillaBE.VisibilidadCondicionada = wCtrlGrid.VisibilidadCondicionada;
            wGrillaBE.CamposMostrarEnGrilla = wCtrlGrid.Configuracion.ConfigGrilla.CamposMostrarEnGrilla;

            wGrillaBE.CampoKey = wCtrlGrid.Configuracion.ConfigGrilla.CampoKey;
            wGrillaBE.DestTableName = wCtrlGrid.Configuracion.ConfigGrilla.DestTableName;
            wGrillaBE.DestTableCampoKey = wCtrlGrid.Configuracion.ConfigGrilla.DestTableCampoKey;
            // The grid's sections are taken as stored in the configuration, not rebuilt from
            // designer nodes. ObtenerControles therefore does not stamp InsideGrid on the controls
            // inside them.
            wGrillaBE.Secciones = wCtrlGrid.Configuracion.ConfigGrilla.Secciones;
            wGrillaBE.TablaDestinoAltas = wCtrlGrid.Configuracion.ConfigGrilla.TablaDestinoAltas;
            wGrillaBE.TablaDestinoBajas = wCtrlGrid.Configuracion.ConfigGrilla.TablaDestinoBajas;
            wGrillaBE.TablaDestinoModificaciones = wCtrlGrid.Configuracion.ConfigGrilla.TablaDestinoModificaciones;
            return wGrillaBE;
        }

        /// <summary>
        /// Metodo para castear un UploadFileProperties a ArchivoAdjuntoBE
        /// </summary>
        /// <param name="pitemFileUploadControl">UploadFileProperties a castear</param>
        /// <returns>ArchivoAdjuntoBE Completado</returns>
        private static ArchivoAdjunto CastFileUploadPropertiesToArchivoAdjuntoBE(FormularioItem pitemFileUploadControl)
        {
            // Maps UploadFileProperties to an ArchivoAdjunto entity. The designer description
            // becomes Nombre, and no requirement, comment or validation is mapped.
            ArchivoAdjunto wArchivoAdjuntoBE = new ArchivoAdjunto() { TipoDeControl = TipoControl.ArchivoAdjunto };
            UploadFileProperties wCtrlUploadFile = pitemFileUploadControl.ControlProperties as UploadFileProperties;
            wArchivoAdjuntoBE.Key = wCtrlUploadFile.KEY;
            wArchivoAdjuntoBE.Nombre = wCtrlUploadFile.Descripcion;
            wArchivoAdjuntoBE.VisibilidadCondicionada = wCtrlUploadFile.VisibilidadCondicionada;
            OrigenDeDatos wOrigenDeDatos = new OrigenDeDatos();
            // Same table and attribute flattening as the other data-bound controls. The attribute
            // id must have a value.
            wOrigenDeDatos.IdOrigenDatos = wCtrlUploadFile.OrigenDatos.mi_IdOrigenDeDatosTabla;
            wOrigenDeDatos.OrigenDatos = wCtrlUploadFile.OrigenDatos.msz_NombreTabla;
            wOrigenDeDatos.IdAtributoCampo = wCtrlUploadFile.AtributoCampo.mi_IdAtributo.Value;
            wOrigenDeDatos.AtributoCampo = wCtrlUploadFile.AtributoCampo.msz_Nombre;
            wOrigenDeDatos.TipoDato = wCtrlUploadFile.AtributoCampo.msz_TipoDeDato;
            wArchivoAdjuntoBE.OrigenDatos = wOrigenDeDatos;
            return wArchivoAdjuntoBE;
        }

        /// <summary>
        /// Metodo para castear un SearchProperties a BusquedaBE
        /// </summary>
        /// <param name="pitemSearchControl">SearchProperties a castear</param>
        /// <returns>BusquedaBE Completado</returns>
        private static Busqueda CastSearchPropertiesToBusquedaBE(FormularioItem pitemSearchControl)
        {
            // Maps SearchProperties to a Busqueda entity. The designer description becomes Nombre,
            // which the error message below also uses.
            Busqueda wBusquedaBE = new Busqueda() { TipoDeControl = TipoControl.Busqueda };
            SearchProperties wCtrlSearch = pitemSearchControl.ControlProperties as SearchProperties;
            wBusquedaBE.Nombre = wCtrlSearch.Descripcion;
            wBusquedaBE.Key = wCtrlSearch.KEY;
            wBusquedaBE.Requerido = wCtrlSearch.Requerido;
            wBusquedaBE.VisibilidadCondicionada = wCtrlSearch.VisibilidadCondicionada;

            // The data source is filled before the configuration check, so an unconfigured search
            // still throws, but only after these reads succeed.
            OrigenDeDatos wOrigenDeDatos = new OrigenDeDatos();
            wOrigenDeDatos.IdOrigenDatos = wCtrlSearch.OrigenDatos.mi_IdOrigenDeDatosTabla;
            wOrigenDeDatos.OrigenDatos = wCtrlSearch.OrigenDatos.msz_NombreTabla;
            wOrigenDeDatos.IdAtributoCampo = wCtrlSearch.AtributoCampo.mi_IdAtributo.Value;
            wOrigenDeDatos.AtributoCampo = wCtrlSearch.AtributoCampo.msz_Nombre;
            wOrigenDeDatos.TipoDato = wCtrlSearch.AtributoCampo.msz_TipoDeDato;
            wBusquedaBE.OrigenDatos = wOrigenDeDatos;
            if (wCtrlSearch.Configuracion.ConfigBusqueda == null)
            {
                // The localized text and the search's name are joined with no separator, unlike
                // the combo message, which puts a space between them.
                throw new FunctionalException(string.Format("{0}{1}", StringLibraryHelper.GetString("vwDiseñarFormularioView|errorConfigurarBusqueda"), wBusquedaBE.Nombre));
            }
            // All lookup settings (table, displayed, value and filter fields, listed columns) come
            // from the stored ConfigBusqueda object.
            wBusquedaBE.IdTabla = wCtrlSearch.Configuracion.ConfigBusqueda.IdTabla;
            wBusquedaBE.Tabla = wCtrlSearch.Configuracion.ConfigBusqueda.Tabla;
            wBusquedaBE.IdCampoMostrar = wCtrlSearch.Configuracion.ConfigBusqueda.IdCampoMostrar;
            wBusquedaBE.CampoMostrar = wCtrlSearch.Configuracion.ConfigBusqueda.CampoMostrar;
            wBusquedaBE.IdCampoValor = wCtrlSearch.Configuracion.ConfigBusqueda.IdCampoValor;
            wBusquedaBE.CampoValor = wCtrlSearch.Configuracion.ConfigBusqueda.CampoValor;
            wBusquedaBE.IdCampoFiltro = wCtrlSearch.Configuracion.ConfigBusqueda.IdCampoFiltro;
            wBusquedaBE.CampoFiltro = wCtrlSearch.Configuracion.ConfigBusqueda.CampoFiltro;
            wBusquedaBE.CamposMostrarEnBusqueda = wCtrlSearch.Configuracion.ConfigBusqueda.CamposMostrarEnBusqueda;
            if (wCtrlSearch.Validaciones != null && wCtrlSearch.Validaciones.GetType() != typeof(Validacion))
            {
                wBusquedaBE.ValidacionControl = wCtrlSearch.Validaciones;
            }
            wBusquedaBE.Comentario = wCtrlSearch.ComentarioConfig.Comentario;
            return wBusquedaBE;
        }

        /// <summary>
        /// Metodo para la cancelacion de actividad
        /// </summary>
        public void ActivityCancel()
        {
            // IsBusy is raised after the request is sent and cleared in
            // _model_FormularioModelCanceled.
            _model.ActivityCancel();
            IsBusy = true;
        }

        /// <summary>
        /// Método para crear el arbol del formulario
        /// </summary>
        /// <param name="pFormDefinition">Definicion de formulario que se tomará como base</param>
        private FormularioItem CastFormDefinitionBEtoFormularioItem(FormularioDef pFormDefinition)
        {
            //Llenar el formulario
            FormularioProperties formProp = new FormularioProperties();
            // Builds the form node from a loaded definition. Each section is converted through
            // CastSeccionBEToSeccionControl and appended as a child, in stored order.
            formProp.Name = pFormDefinition.Nombre;
            // A missing title falls back to the form name, so the title property is never null for
            // a loaded form with a name.
            formProp.Titulo = pFormDefinition.Titulo == null ? pFormDefinition.Nombre : pFormDefinition.Titulo;
            FormularioItem nodoForm = new FormularioItem(pFormDefinition.Nombre, DiseñarFormulario_TipoControl.Formulario, formProp);
            // Convert.ToBoolean turns null into false and parses "True" or "true" as true. Any
            // other text throws FormatException and stops the load.
            nodoForm.AdjuntoLabel = System.Convert.ToBoolean(pFormDefinition.Adjunto);
            nodoForm.EvitaHacerActivityEnd = pFormDefinition.EvitaHacerActivityEnd;
            nodoForm.CompatibilidadMobile = pFormDefinition.CompatibilidadMobile;
            //Llenar Lista de Secciones
            foreach (Seccion seccItem in pFormDefinition.Secciones)
            {
                // Requires a non-null Secciones collection. Each element is converted in turn and
                // appended, in stored order.
                nodoForm.Items.Add(CastSeccionBEToSeccionControl(seccItem));
            }
            return nodoForm;
        }

        /// <summary>
        /// Metodo para castear una seccion a un grouptab
        /// </summary>
        /// <param name="pSeccion">Seccion a castear</param>
        /// <returns>Grupo con las propiedades de la seccion e hijos</returns>
        private static FormularioItem CastSeccionBEToSeccionControl(Seccion pSeccion)
        {
            //Crear Seccion
            SectionProperties sectionProp = new SectionProperties() { Descripcion = pSeccion.Nombre, KEY = pSeccion.Key };
            // An empty key on the incoming section is replaced and written back into that Seccion
            // object, then copied into the properties. Both sides therefore share the new key,
            // overriding the value set in the initializer.
            if (pSeccion.Key == System.Guid.Empty)
            {
                pSeccion.Key = System.Guid.NewGuid();
            }
            sectionProp.KEY = pSeccion.Key;  
            FormularioItem nodoSeccion = new FormularioItem(pSeccion.Nombre, DiseñarFormulario_TipoControl.Seccion, sectionProp);

            //Agregar hijos
            foreach (Columna colItem in pSeccion.Columnas)
            {
                // Columns are converted in order by the column overload below, which also converts
                // their controls.
                nodoSeccion.Items.Add(CastColumnaBEToColumnaControl(colItem));
            }
            return nodoSeccion;
        }

        /// <summary>
        /// Metodo para castear una columna a un grouptab
        /// </summary>
        /// <param name="pColumna">Columna a castear</param>
        /// <returns>Grupo con propiedades de columna e hijos</returns>
        public static FormularioItem CastColumnaBEToColumnaControl(Columna pColumna)
        {
            //Crear columna
            ColumnProperties colProp = new ColumnProperties() { Descripcion = pColumna.Nombre, AnchoPorcentaje = pColumna.AnchoPorcentaje};
            // The column's name and width percentage are copied into ColumnProperties, and the
            // node's label is also the column name.
            FormularioItem nodoColumna = new FormularioItem(pColumna.Nombre, DiseñarFormulario_TipoControl.Columna, colProp);
            
            //Agregar hijos
            foreach (Control ctrlItem in pColumna.Controles)
            {
                // ctrlItem's static type is Control, so overload resolution picks the private
                // CastColumnaBEToColumnaControl(Control), not this method.
                nodoColumna.Items.Add(CastColumnaBEToColumnaControl(ctrlItem));
            }
            return nodoColumna;
        }

        /// <summary>
        /// Metodo para castear un control a un item del arbol de formulario
        /// </summary>
        /// <param name="pControl">Control a castear</param>
        /// <returns>Control castead</returns>
        private static FormularioItem CastColumnaBEToColumnaControl(Control pControl)
        {
            // Builds one designer node per entity type. A type with no case returns null, which
            // the caller adds to the column as it is.
            FormularioItem wControl = null;
            switch (pControl.TipoDeControl)
            {
                case TipoControl.TextBox:
                    TexboxProperties txtProp = new TexboxProperties();
                    TextBox txtBE = pControl as TextBox;
                    txtProp.AtributoCampo = new AtributoBE();
                    txtProp.Descripcion = txtBE.Descripcion;
                    // The flattened data source is split back into an attribute and a table.
                    // IdOrigenDatos fills both the attribute's table id and the table id.
                    txtProp.AtributoCampo.mi_IdAtributo = txtBE.OrigenDatos.IdAtributoCampo;
                    txtProp.AtributoCampo.msz_Nombre = txtBE.OrigenDatos.AtributoCampo;
                    txtProp.AtributoCampo.msz_TipoDeDato = txtBE.OrigenDatos.TipoDato;
                    txtProp.AtributoCampo.mi_IdOrigenDeDatosTabla = txtBE.OrigenDatos.IdOrigenDatos;
                    txtProp.OrigenDatos = new OrigenDeDatosTablaBE();
                    txtProp.OrigenDatos.mi_IdOrigenDeDatosTabla = txtBE.OrigenDatos.IdOrigenDatos;
                    txtProp.OrigenDatos.msz_NombreTabla = txtBE.OrigenDatos.OrigenDatos;   
                    txtProp.Requerido = txtBE.Requerido;
                    txtProp.SoloLectura = txtBE.SoloLectura;
                    txtProp.Multilinea = txtBE.MultiLinea;
                    txtProp.Validaciones = txtBE.ValidacionControl;
                    txtProp.ComentarioConfig = new UserControls.ComentarioEntity();
                    txtProp.ComentarioConfig.Comentario = txtBE.Comentario;
                    txtProp.VisibilidadCondicionada = txtBE.VisibilidadCondicionada;
                    txtProp.Formulas = txtBE.Formula;
                    txtProp.MaxLength = txtBE.MaxLength;
                    // An empty entity key is replaced by a new Guid only in the properties. Unlike
                    // sections, the entity itself keeps Guid.Empty.
                    txtProp.KEY = txtBE.Key == System.Guid.Empty ? System.Guid.NewGuid() : txtBE.Key;
                    wControl = new FormularioItem(txtBE.Descripcion, DiseñarFormulario_TipoControl.CajaTexto, txtProp);
                    break;
                case TipoControl.Label:
                    LabelProperties lblProp = new LabelProperties();
                    Label lblBE = pControl as Label;
                    lblProp.Descripcion = lblBE.Descripcion;
                    lblProp.VisibilidadCondicionada = lblBE.VisibilidadCondicionada;
                    lblProp.KEY = lblBE.Key == System.Guid.Empty ? System.Guid.NewGuid() : lblBE.Key;
                    wControl = new FormularioItem(lblBE.Descripcion, DiseñarFormulario_TipoControl.Etiqueta, lblProp);
                    break;
                case TipoControl.SelectorFecha:
                    CalendarProperties calProp = new CalendarProperties();
                    SelectorFecha dtBE = pControl as SelectorFecha;
                    calProp.Descripcion = dtBE.Descripcion;
                    calProp.KEY = dtBE.Key == System.Guid.Empty ? System.Guid.NewGuid() : dtBE.Key;
                    calProp.AtributoCampo = new AtributoBE();
                    calProp.AtributoCampo.mi_IdAtributo = dtBE.OrigenDatos.IdAtributoCampo;
                    calProp.AtributoCampo.msz_Nombre = dtBE.OrigenDatos.AtributoCampo;
                    calProp.AtributoCampo.msz_TipoDeDato = dtBE.OrigenDatos.TipoDato;
                    calProp.AtributoCampo.mi_IdOrigenDeDatosTabla = dtBE.OrigenDatos.IdOrigenDatos;
                    calProp.OrigenDatos = new OrigenDeDatosTablaBE();
                    calProp.OrigenDatos.mi_IdOrigenDeDatosTabla = dtBE.OrigenDatos.IdOrigenDatos;
                    calProp.OrigenDatos.msz_NombreTabla = dtBE.OrigenDatos.OrigenDatos;
                    calProp.ComentarioConfig = new UserControls.ComentarioEntity();
                    calProp.ComentarioConfig.Comentario = dtBE.Comentario;
                    calProp.Requerido = dtBE.Requerido;
                    calProp.SoloLectura = dtBE.SoloLectura;
                    calProp.Validaciones = dtBE.ValidacionControl;
                    string lHoy = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|calendarDefaultValueHOY");
                    // Reverse of the calendar mapping: the stored token "HOY" becomes the
                    // localized "today" text shown in the property grid, and any other value is
                    // kept as it is.
                    if (dtBE.DefaultValue == "HOY")
                    {
                        calProp.DefaultValue = lHoy;
                    }
                    else
                    {
                        calProp.DefaultValue = dtBE.DefaultValue;
                    }   
                    calProp.VisibilidadCondicionada = dtBE.VisibilidadCondicionada;
                    wControl = new FormularioItem(dtBE.Descripcion, DiseñarFormulario_TipoControl.Calendario, calProp);
                    break;
                case TipoControl.Combo:
                    ComboProperties cboProp = new ComboProperties();
                    Combo cmbBE = pControl as Combo;
                    cboProp.Descripcion = cmbBE.Descripcion;
                    // The combo's list configuration, validations and sort order are copied back
                    // as the same objects, so edits in the designer act on the loaded entity's
                    // objects.
                    cboProp.KEY = cmbBE.Key == System.Guid.Empty ? System.Guid.NewGuid() : cmbBE.Key;
                    cboProp.AtributoCampo = new AtributoBE();
                    cboProp.AtributoCampo.mi_IdAtributo = cmbBE.OrigenDatos.IdAtributoCampo;
                    cboProp.AtributoCampo.msz_Nombre = cmbBE.OrigenDatos.AtributoCampo;
                    cboProp.AtributoCampo.msz_TipoDeDato = cmbBE.OrigenDatos.TipoDato;
                    cboProp.AtributoCampo.mi_IdOrigenDeDatosTabla = cmbBE.OrigenDatos.IdOrigenDatos;
                    cboProp.OrigenDatos = new OrigenDeDatosTablaBE();
                    cboProp.OrigenDatos.mi_IdOrigenDeDatosTabla = cmbBE.OrigenDatos.IdOrigenDatos;
                    cboProp.OrigenDatos.msz_NombreTabla = cmbBE.OrigenDatos.OrigenDatos;
                    cboProp.ComentarioConfig = new UserControls.ComentarioEntity();
                    cboProp.ComentarioConfig.Comentario = cmbBE.Comentario;
                    cboProp.ConfiguracionLista = cmbBE.ConfiguracionLista;
                    cboProp.Requerido = cmbBE.Requerido;
                    cboProp.SoloLectura = cmbBE.SoloLectura;
                    cboProp.Validaciones = cmbBE.ValidacionControl;
                    cboProp.VisibilidadCondicionada = cmbBE.VisibilidadCondicionada;
                    cboProp.Ordenamiento = cmbBE.Ordenamiento;
                    wControl = new FormularioItem(cmbBE.Descripcion, DiseñarFormulario_TipoControl.ListaDesplegable, cboProp);
                    break;
                case TipoControl.Grilla:
                    GridProperties gridProp = new GridProperties();
                    Grilla gridBE = pControl as Grilla;
                    gridProp.KEY = gridBE.Key == System.Guid.Empty ? System.Guid.NewGuid() : gridBE.Key;                    
                    gridProp.ComentarioConfig = new UserControls.ComentarioEntity();
                    gridProp.ComentarioConfig.Comentario = gridBE.Comentario;
                    // The loaded Grilla entity itself becomes the configuration's ConfigGrilla.
                    // CastGridPropertiesToGrillaBE later copies its fields into a new Grilla when
                    // the form is rebuilt.
                    GrillaConfigEntity lConfig = new GrillaConfigEntity();
                    gridProp.Configuracion = lConfig;
                    gridProp.Configuracion.ConfigGrilla = gridBE;
                    gridProp.VisibilidadCondicionada = gridBE.VisibilidadCondicionada;
                    // Grid nodes are always labelled with the localized "Grilla" text, not with a
                    // name from the entity.
                    wControl = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla"), DiseñarFormulario_TipoControl.Grilla, gridProp);
                    break;
                case TipoControl.Busqueda:
                    SearchProperties searchProp = new SearchProperties();
                    Busqueda searchBE = pControl as Busqueda;
                    // The search's Nombre becomes the description, the inverse of
                    // CastSearchPropertiesToBusquedaBE, which reads Nombre from Descripcion.
                    searchProp.Descripcion = searchBE.Nombre;
                    searchProp.Requerido = searchBE.Requerido;
                    searchProp.KEY = searchBE.Key == System.Guid.Empty ? System.Guid.NewGuid() : searchBE.Key;
                    searchProp.AtributoCampo = new AtributoBE();
                    searchProp.AtributoCampo.mi_IdAtributo = searchBE.OrigenDatos.IdAtributoCampo;
                    searchProp.AtributoCampo.msz_Nombre = searchBE.OrigenDatos.AtributoCampo;
                    searchProp.AtributoCampo.msz_TipoDeDato = searchBE.OrigenDatos.TipoDato;
                    searchProp.AtributoCampo.mi_IdOrigenDeDatosTabla = searchBE.OrigenDatos.IdOrigenDatos;
                    searchProp.OrigenDatos = new OrigenDeDatosTablaBE();
                    searchProp.OrigenDatos.mi_IdOrigenDeDatosTabla = searchBE.OrigenDatos.IdOrigenDatos;
                    searchProp.OrigenDatos.msz_NombreTabla = searchBE.OrigenDatos.OrigenDatos;
                    searchProp.ComentarioConfig = new UserControls.ComentarioEntity();
                    searchProp.ComentarioConfig.Comentario = searchBE.Comentario;
                    searchProp.Validaciones = searchBE.ValidacionControl;
                    // As with grids, the loaded Busqueda entity is stored as ConfigBusqueda, so
                    // its lookup settings are read back from that same object on the next
                    // conversion.
                    BusquedaConfigEntity lConfig2 = new BusquedaConfigEntity();
                    lConfig2.ConfigBusqueda = searchBE;
                    searchProp.Configuracion = lConfig2;
                    searchProp.VisibilidadCondicionada = searchBE.VisibilidadCondicionada;
                    wControl = new FormularioItem(searchBE.Nombre, DiseñarFormulario_TipoControl.ControlBusqueda, searchProp);
                    break;
                case TipoControl.ArchivoAdjunto:
                    UploadFileProperties archAdjProp = new UploadFileProperties();
                    ArchivoAdjunto archAdjBE = pControl as ArchivoAdjunto;
                    archAdjProp.KEY = archAdjBE.Key == System.Guid.Empty ? System.Guid.NewGuid() : archAdjBE.Key;
                    archAdjProp.Descripcion = archAdjBE.Nombre;
                    archAdjProp.AtributoCampo = new AtributoBE();
                    archAdjProp.AtributoCampo.mi_IdAtributo = archAdjBE.OrigenDatos.IdAtributoCampo;
                    archAdjProp.AtributoCampo.msz_Nombre = archAdjBE.OrigenDatos.AtributoCampo;
                    archAdjProp.AtributoCampo.msz_TipoDeDato = archAdjBE.OrigenDatos.TipoDato;
                    archAdjProp.AtributoCampo.mi_IdOrigenDeDatosTabla = archAdjBE.OrigenDatos.IdOrigenDatos;
                    archAdjProp.OrigenDatos = new OrigenDeDatosTablaBE();
                    archAdjProp.OrigenDatos.mi_IdOrigenDeDatosTabla = archAdjBE.OrigenDatos.IdOrigenDatos;
                    archAdjProp.OrigenDatos.msz_NombreTabla = archAdjBE.OrigenDatos.OrigenDatos;            
                    archAdjProp.VisibilidadCondicionada = archAdjBE.VisibilidadCondicionada;
                    wControl = new FormularioItem(archAdjBE.Nombre, DiseñarFormulario_TipoControl.AdjuntoPorItem, archAdjProp);
                    break;
                case TipoControl.ComboMultiSelect:
                    ComboMultiSelectProperties cboMultiSelectProp = new ComboMultiSelectProperties();
                    ComboMultiSelect cmbMultiSelectBE = pControl as ComboMultiSelect;
                    cboMultiSelectProp.Descripcion = cmbMultiSelectBE.Descripcion;
                    cboMultiSelectProp.KEY = cmbMultiSelectBE.Key == System.Guid.Empty ? System.Guid.NewGuid() : cmbMultiSelectBE.Key; 
                    // The multi-select source goes into EntidadPrimaria and EntidadPrimariaClave,
                    // the members CastComboPropertiesToComboMultiSelectBE reads it from.
                    cboMultiSelectProp.EntidadPrimariaClave = new AtributoBE();
                    cboMultiSelectProp.EntidadPrimariaClave.mi_IdAtributo = cmbMultiSelectBE.OrigenDatos.IdAtributoCampo;
                    cboMultiSelectProp.EntidadPrimariaClave.msz_Nombre = cmbMultiSelectBE.OrigenDatos.AtributoCampo;
                    cboMultiSelectProp.EntidadPrimariaClave.msz_TipoDeDato = cmbMultiSelectBE.OrigenDatos.TipoDato;
                    cboMultiSelectProp.EntidadPrimariaClave.mi_IdOrigenDeDatosTabla = cmbMultiSelectBE.OrigenDatos.IdOrigenDatos;
                    cboMultiSelectProp.EntidadPrimaria = new OrigenDeDatosTablaBE();
                    cboMultiSelectProp.EntidadPrimaria.mi_IdOrigenDeDatosTabla = cmbMultiSelectBE.OrigenDatos.IdOrigenDatos;
                    cboMultiSelectProp.EntidadPrimaria.msz_NombreTabla = cmbMultiSelectBE.OrigenDatos.OrigenDatos;
                    cboMultiSelectProp.Destino = new DestinoDeDatosEntity();
                    // The entity's destination object is placed into a new DestinoDeDatosEntity
                    // unchanged. The forward mapping later copies its fields into a fresh
                    // DestinoDeDatos.
                    cboMultiSelectProp.Destino.ConfigDestinoDeDatos = cmbMultiSelectBE.DestinoDatos;
                    cboMultiSelectProp.ComentarioConfig = new UserControls.ComentarioEntity();
                    cboMultiSelectProp.ComentarioConfig.Comentario = cmbMultiSelectBE.Comentario;
                    cboMultiSelectProp.ConfiguracionLista = cmbMultiSelectBE.ConfiguracionLista;
                    cboMultiSelectProp.Requerido = cmbMultiSelectBE.Requerido;
                    cboMultiSelectProp.SoloLectura = cmbMultiSelectBE.SoloLectura;
                    cboMultiSelectProp.Validaciones = cmbMultiSelectBE.ValidacionControl;
                    cboMultiSelectProp.VisibilidadCondicionada = cmbMultiSelectBE.VisibilidadCondicionada;
                    cboMultiSelectProp.Ordenamiento = cmbMultiSelectBE.Ordenamiento;
                    wControl = new FormularioItem(cmbMultiSelectBE.Descripcion, DiseñarFormulario_TipoControl.ListaDesplegableMultiSeleccion, cboMultiSelectProp);
                    break;
                case TipoControl.CheckBox:
                    CheckBoxProperties checkBoxProp = new CheckBoxProperties();
                    CheckBox checkBoxBE = pControl as CheckBox;
                    checkBoxProp.Descripcion = checkBoxBE.Descripcion;
                    checkBoxProp.KEY = checkBoxBE.Key == System.Guid.Empty ? System.Guid.NewGuid() : checkBoxBE.Key;
                    checkBoxProp.AtributoCampo = new AtributoBE();
                    checkBoxProp.AtributoCampo.mi_IdAtributo = checkBoxBE.OrigenDatos.IdAtributoCampo;
                    checkBoxProp.AtributoCampo.msz_Nombre = checkBoxBE.OrigenDatos.AtributoCampo;
                    checkBoxProp.AtributoCampo.msz_TipoDeDato = checkBoxBE.OrigenDatos.TipoDato;
                    checkBoxProp.AtributoCampo.mi_IdOrigenDeDatosTabla = checkBoxBE.OrigenDatos.IdOrigenDatos;
                    checkBoxProp.OrigenDatos = new OrigenDeDatosTablaBE();
                    checkBoxProp.OrigenDatos.mi_IdOrigenDeDatosTabla = checkBoxBE.OrigenDatos.IdOrigenDatos;
                    checkBoxProp.OrigenDatos.msz_NombreTabla = checkBoxBE.OrigenDatos.OrigenDatos;
                    checkBoxProp.ComentarioConfig = new UserControls.ComentarioEntity();
                    checkBoxProp.ComentarioConfig.Comentario = checkBoxBE.Comentario;
                    checkBoxProp.Requerido = checkBoxBE.Requerido;
                    checkBoxProp.SoloLectura = checkBoxBE.SoloLectura;
                    checkBoxProp.VisibilidadCondicionada = checkBoxBE.VisibilidadCondicionada;
                    // No validations are set for check boxes, matching
                    // CastCheckBoxPropToCheckBoxBE, which does not read them.
                    wControl = new FormularioItem(checkBoxBE.Descripcion, DiseñarFormulario_TipoControl.CheckBox, checkBoxProp);
                    break;
            }
            return wControl;
        }

        private ProyectoBE SetProyecto()
        {
            // A new ProyectoBE on every call, holding IdProyecto and NombreProyecto as they are at
            // that moment.
            return new ProyectoBE() { mi_IdProyecto = IdProyecto, msz_Nombre = NombreProyecto };
        }
        #endregion
        #region Escuchas_Eventos

        /// <summary>
        /// Metodo para capturar evento de obtencion completada de formularios por proceso
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">Los formularios obtenidos</param>
        private void _model_GetFormulariosByIdProcesoCompleted(object sender, RoutedPropertyChangedEventArgs<ObservableCollection<FormularioBE>> e)
        {
            // A null result does nothing: Formularios keeps its previous value and
            // GetFormulariosCompleted is not raised.
            if (e.NewValue != null)
            {
                // The placeholder has only a localized name and no id. GuardarForm and
                // ObtenerDefinicionFormularioSelected treat selecting it the same as selecting
                // nothing.
                e.NewValue.Insert(0, new FormularioBE() { msz_Nombre = StringLibraryHelper.GetString("vwDiseñarFormularioView|ComboSeleccionar") });
                this.Formularios = e.NewValue;

                if (GetFormulariosCompleted != null)
                {
                    // Raised with old false and new true only after Formularios holds the list
                    // with its placeholder, so handlers can bind to it directly.
                    GetFormulariosCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
                }
            }
        }

        /// <summary>
        /// Metodo para capturar evento de obtencion completada de formularioD
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">El formularioDef</param>
        private void _model_GetFormDefinitionCompleted(object sender, RoutedPropertyChangedEventArgs<FormularioDef> e)
        {
            // A null definition adds nothing to the tree, but the completion event below is still
            // raised.
            if (e.NewValue != null)
            {
                // The converted form node is appended. Since the rest of the class reads only
                // NodoRoot.Items[0], the tree is expected to be empty when a definition arrives.
                NodoRoot.Items.Add(this.CastFormDefinitionBEtoFormularioItem(e.NewValue));
            }

            // Informa que se completo el metodo
            if (this.FormularioDefinitionInitializedCompleted != null)
            {
                // Raised whether or not a definition came back, so the view leaves its waiting
                // state even when nothing was loaded.
                this.FormularioDefinitionInitializedCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }     

        /// <summary>
        /// Metodo para capturar evento de guardado de formulario
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">El formulario guardado</param>
        private void _model_SaveFormularioCompleted(object sender, RoutedPropertyChangedEventArgs<FormularioBE> e)
        {
            if (e.NewValue != null)
            {
                // Recording the saved id makes the next GuardarForm take the update path. If the
                // first save returns form 42, the next save without reuse or modify passes 42. A
                // returned form without an id makes .Value throw.
                _IdformularioOriginal = e.NewValue.mi_IdFormulario.Value;
                // The field is written directly, so no FormularioSelected change notification is
                // raised for this update.
                _formularioSelected = e.NewValue;
            }

            // Raised whether or not the save returned a form, always with old false and new true,
            // so this event does not carry the outcome.
            if (this.SaveFormularioCompleted != null)
            {
                // Informa que se completo el metodo
                this.SaveFormularioCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }            
        }

        /// <summary>
        /// Metodo para capturar evento de descarga de deploy
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">El deploy descargado</param>
        private void OnDownloadDeployCompleted(object sender, RoutedPropertyChangedEventArgs<byte[]> e)
        {
            if (e.NewValue != null)
            {
                // The bytes are stored before DownloadDeployCompleted is raised, so its handlers
                // can read them from Deploy.
                Deploy = e.NewValue;
                DownloadDeployCompleted(this, new RoutedEventArgs());
            }
            // Reset whether or not bytes arrived.
            IsBusy = false;
        }

        /// <summary>
        /// Metodo que captura evento de cancelado de actividad
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">Los resultados de la actividad cancelada</param>
        private void _model_FormularioModelCanceled(object sender, ActivityCancelCompletedEventArgs e)
        {
            // Raised with old false and new true whatever the cancel results contain. The event
            // arguments are not inspected here.
            if (this.ActivityCancelCompleted != null)
            {
                this.ActivityCancelCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }

            // Cleared after listeners have run, so during their handling IsBusy still reads true.
            IsBusy = false;
        }
        
        /// <summary>
        /// Metodo para capturar evento de obtencion de VP
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">El string redirecionamiento</param>
        private void _model_GetUrlPReviweFormCompleted(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            // A null URL is not forwarded. When forwarded, the old value is null and the new value
            // is the URL.
            if (e.NewValue != null && GetUrlPReviweFormCompleted != null)
            { 
                GetUrlPReviweFormCompleted(this, new RoutedPropertyChangedEventArgs<string>(null, e.NewValue));
            }
        }

        #endregion
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised by NotifyPropertyChanged for NodoRoot, ActividadSelected, Formularios,
        /// FormularioSelected and the two reuse/modify flags.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The property name is passed as a literal string, so it must match the property name
        /// exactly or bindings will not refresh.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            // Se verifica que algún objeto se haya suscrito a este evento.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
        #endregion
    }
}
