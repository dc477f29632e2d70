/*
 * Backs a form designer screen. It keeps the form being edited as a tree in NodoRoot, where the
 * first root item is the form, its children are sections, theirs are columns, and below those sit
 * the controls. ObtenerFormDefinition turns that tree into a FormularioDef entity for saving,
 * deploying or previewing, and CastFormDefinitionBEtoFormularioItem builds tree nodes back from a
 * loaded FormularioDef. Server work goes through FormularioModel and ActividadModel, whose
 * completion events are caught here and raised again as this class's own events.
 * _IdformularioOriginal is shared state that decides whether a save creates a new form or updates
 * an existing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.ComponentModel;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.Utils;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    /// <summary>
    /// Most setters raise PropertyChanged for binding, but IdFormSelected, IdProyecto,
    /// NombreProyecto, Deploy and IsBusy only store the value, so a binding on them does not see
    /// later changes.
    /// </summary>
    public class RegenerarFrontEndViewModel :INotifyPropertyChanged
    {
        /// <summary>
        /// Carries every form request: definition load, save, deploy download, preview URL, cancel
        /// and the form list. Its completion events are wired once in the constructor.
        /// </summary>
        private FormularioModel _model;
        /// <summary>
        /// Used only for the activity lookup in ObtenerActividadByIdFormulario, whose handler is
        /// attached there rather than in the constructor.
        /// </summary>
        private ActividadModel _actividadModel;
        private ObservableCollection<ProyectoBE> _proyectos;
        private ProyectoBE _proyecto;
        /// <summary>
        /// Id of the form being edited. When it has a value, GuardarForm sends an update instead of
        /// a create and ObtenerFormDefinition stamps it into IdFormulario. GuardarForm and the
        /// activity handler write this field directly, bypassing the notifying property.
        /// </summary>
        private int? _IdformularioOriginal;
        /// <summary>
        /// Replaced by a fresh AtributoModel on every ObtenerAtributos call.
        /// </summary>
        private AtributoModel _atributoModel;
        private int? _idFormSelected;
        /// <summary>
        /// Designer tree. Conversions read only Items[0] as the form node.
        /// </summary>
        private RegenerarFrontEndRoot _nodoRoot;
        /// <summary>
        /// GuardarForm reads its mi_IdActividad to tie the saved form to an activity.
        /// </summary>
        private ActividadBE _actividadSelected;
        private ObservableCollection<FormularioBE> _formulariosReutilizar;
        private ObservableCollection<FormularioBE> _Formularios;
        private FormularioBE _formularioSelected;
        private FormularioBE _formularioReutilizarSelected;
        /// <summary>
        /// Passed to SaveFormulario only on the create path. The update path always sends false in
        /// that position.
        /// </summary>
        private bool _esReutilizarFormulario;
        private bool _esModificarFormulario;
        /// <summary>
        /// IdProyecto and NombreProyecto are packed into a new ProyectoBE by SetProyecto for each
        /// save, deploy or preview call.
        /// </summary>
        private int? iIdProyecto;
        private string szNombreProyecto;
        /// <summary>
        /// Holds the bytes from the last deploy download that returned data.
        /// </summary>
        private byte[] _deploy;
        /// <summary>
        /// Set to true when deploy, preview or cancel requests start. Cleared in the deploy, cancel
        /// and project-list completion handlers.
        /// </summary>
        private bool bIsBusy;

        /// <summary>
        /// Raised only when the form list arrives non-null. The (false, true) arguments signal
        /// completion and carry no data.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> GetFormulariosCompleted;
        /// <summary>
        /// Raised only when the download returned bytes. Listeners read them from Deploy.
        /// </summary>
        public event RoutedEventHandler DownloadDeployCompleted;
        /// <summary>
        /// Raised after any save completes. The saved FormularioBE from the model is not passed on.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> SaveFormularioCompleted;
        public event RoutedPropertyChangedEventHandler<ActividadBE> GetActividadCompleted;
        public event RoutedPropertyChangedEventHandler<bool> ActivityCancelCompleted;
        /// <summary>
        /// Raised both by SetDefaultItems and after a definition load, including a load that
        /// returned null.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> FormularioDefinitionInitializedCompleted;
        public event RoutedPropertyChangedEventHandler<string> GetUrlPReviweFormCompleted; 
        /// <summary>
        /// Raised with a null sender. The list is in NewValue and is not stored in Proyectos by
        /// this class.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<ObservableCollection<ProyectoBE>> GetAllProyectosCompleted;
       

        /// <summary>
        /// Each FormularioModel completion is attached once here. Every request method below
        /// depends on these handlers, so an instance must come from this constructor.
        /// </summary>
        public RegenerarFrontEndViewModel()
        {
            _model = new FormularioModel();
            _actividadModel = new ActividadModel();
            // Starts with an empty tree. SetDefaultItems or a definition load fills Items[0].
            NodoRoot = new RegenerarFrontEndRoot();
            IsBusy = false;
            _model.GetFormDefinitionCompleted += new RoutedPropertyChangedEventHandler<FormularioDef>(_model_GetFormDefinitionCompleted);
            _model.SaveFormularioCompleted += new RoutedPropertyChangedEventHandler<FormularioBE>(_model_SaveFormularioCompleted);
            _model.DownloadDeployCompleted += new RoutedPropertyChangedEventHandler<byte[]>(OnDownloadDeployCompleted);
            _model.FormularioModelCanceled += new EventHandler<ActivityCancelCompletedEventArgs>(_model_FormularioModelCanceled);
            _model.GetUrlPReviweFormCompleted += new RoutedPropertyChangedEventHandler<string>(_model_GetUrlPReviweFormCompleted);
            _model.GetFormulariosByIdProcesoCompleted += new RoutedPropertyChangedEventHandler<ObservableCollection<FormularioBE>>(_model_GetFormulariosByIdProcesoCompleted);
           
        }

        /// <summary>
        /// Builds the smallest valid design: a form node named and titled pFormName, holding one
        /// section that holds one column. Section and column labels come from the string library.
        /// </summary>
        public void SetDefaultItems(string pFormName)
        {
            FormularioProperties oFormProperties = new FormularioProperties()
            {
                Name = pFormName,
                Titulo = pFormName
            };

            SectionProperties oSectionProperties = new SectionProperties()
            {
                Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion"),

            };

            ColumnProperties oColumnProperties = new ColumnProperties()
            {
                Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna"),

            };

            // The next two lines go through Items[0], so this expects an empty NodoRoot. If the
            // tree already holds a form, the new form node is appended at the end while the
            // section and column land under the existing first node.
            NodoRoot.Items.Add(new FormularioItem(pFormName, DiseñarFormulario_TipoControl.Formulario, oFormProperties));
            NodoRoot.Items[0].Items.Add(new FormularioItem(oSectionProperties.Descripcion, DiseñarFormulario_TipoControl.Seccion, oSectionProperties));
            NodoRoot.Items[0].Items[0].Items.Add(new FormularioItem(oColumnProperties.Descripcion, DiseñarFormulario_TipoControl.Columna, oColumnProperties));

            // Tells the view the tree is ready. The same event follows a definition load, so the
            // view can treat both paths alike.
            if (FormularioDefinitionInitializedCompleted != null)
            {
                FormularioDefinitionInitializedCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        /// <summary>
        /// Only stored. Nothing in this class reads it, and setting it raises no change notice.
        /// </summary>
        public int? IdFormSelected
        {
            get
            {
                return _idFormSelected;
            }
            set
            {
                _idFormSelected = value;
            }
        }

        /// <summary>
        /// Setting it through this property notifies bindings. The internal writes in GuardarForm
        /// and the activity handler do not.
        /// </summary>
        public int? IdFormularioOriginal
        {
            get
            {
                return _IdformularioOriginal;
            }
            set
            {
                _IdformularioOriginal = value;
                NotifyPropertyChanged("IdFormularioOriginal");
            }
        }


        public ObservableCollection<ProyectoBE> Proyectos
        {
            get
            {
                return _proyectos;
            }
            set
            {
                _proyectos = value;
                NotifyPropertyChanged("Proyectos");
            }
        }


        public ProyectoBE Proyecto
        {
            get
            {
                return _proyecto;
            }
            set
            {
                _proyecto = value;
                NotifyPropertyChanged("Proyecto");
            }
        }

        

        /// <summary>
        /// Replacing the root swaps the whole tree that ObtenerFormDefinition and
        /// ObtenerComboBoxTodos read.
        /// </summary>
        public RegenerarFrontEndRoot NodoRoot
        {
            get
            {
                return _nodoRoot;
            }
            set
            {
                _nodoRoot = value;
                NotifyPropertyChanged("RegenerarFrontEndRoot");
            }
        }

        /// <summary>
        /// Filled by the activity lookup handler and read by GuardarForm.
        /// </summary>
        public ActividadBE ActividadSelected
        {
            get
            {
                return _actividadSelected;
            }
            set
            {
                _actividadSelected = value;
                NotifyPropertyChanged("ActividadSelected");
            }
        }

        public ObservableCollection<FormularioBE> FormulariosReutilizar
        {
            get
            {
                return _formulariosReutilizar;
            }
            set
            {
                _formulariosReutilizar = value;
                NotifyPropertyChanged("FormulariosReutilizar");
            }
        }

        /// <summary>
        /// Filled by the form-list handler, always with a placeholder entry at index 0.
        /// </summary>
        public ObservableCollection<FormularioBE> Formularios
        {
            get
            {
                return _Formularios;
            }
            set
            {
                _Formularios = value;
                NotifyPropertyChanged("Formularios");
            }
        }

        /// <summary>
        /// Drives ObtenerDefinicionFormularioSelected. In GuardarForm, a non-null selection
        /// overrides _IdformularioOriginal.
        /// </summary>
        public FormularioBE FormularioSelected
        {
            get
            {
                return _formularioSelected;
            }
            set
            {
                _formularioSelected = value;
                NotifyPropertyChanged("FormularioSelected");
            }
        }

        /// <summary>
        /// Used only to load a definition through ObtenerDefinicionFormularioReutilizarSelected.
        /// </summary>
        public FormularioBE FormularioReutilizarSelected
        {
            get
            {
                return _formularioReutilizarSelected;
            }
            set
            {
                _formularioReutilizarSelected = value;
                NotifyPropertyChanged("FormularioReutilizarSelected");
            }
        }

        public bool EsReutilizarFormulario
        {
            get
            {
                return _esReutilizarFormulario;
            }
            set
            {
                _esReutilizarFormulario = value;
                NotifyPropertyChanged("EsReutilizarFormulario");
            }
        }

        /// <summary>
        /// Only stored and notified. Nothing in this class reads it.
        /// </summary>
        public bool EsModificarFormulario
        {
            get
            {
                return _esModificarFormulario;
            }
            set
            {
                _esModificarFormulario = value;
                NotifyPropertyChanged("EsModificarFormulario");
            }
        }

        public int? IdProyecto
        {
            get { return iIdProyecto; }
            set { iIdProyecto = value; }
        }

        public string NombreProyecto
        {
            get { return szNombreProyecto; }
            set { szNombreProyecto = value; }
        }

        public byte[] Deploy
        {
            get { return _deploy; }
            set { _deploy = value; }
        }

        /// <summary>
        /// Plain flag with no change notice. Request methods and handlers toggle it, but views must
        /// poll it or learn of changes through the completion events.
        /// </summary>
        public bool IsBusy
        {
            get { return bIsBusy; }
            set { bIsBusy = value; }
        }

        /// <summary>
        /// Public entry point for the tree-to-entity conversion. It returns null when NodoRoot has
        /// no items and can throw FunctionalException from the control casts.
        /// </summary>
        public FormularioDef GetFormDefinition()
        {
            return ObtenerFormDefinition();
        }

        /// <summary>
        /// Saves pdefFormulario. It collects the activity id, project and original form id, rejects
        /// a design in which one table backs more than one grid, and then asks the model either to
        /// create or to update. The result arrives later through _model_SaveFormularioCompleted.
        /// </summary>
        public void GuardarForm(FormularioDef pdefFormulario, bool pDiseñoFinalizado, bool pesRealizarActivityEnd)
        {
            // Null when no activity is selected. When one is, its mi_IdActividad must have a
            // value, because .Value throws InvalidOperationException otherwise.
            int? iIdActividad = null;
            if (_actividadSelected != null)
            {
                iIdActividad = new int?(_actividadSelected.mi_IdActividad.Value);
            }
            ProyectoBE oProyecto = SetProyecto();
            // The list selection wins over an id set earlier by the activity handler. A selection
            // whose mi_IdFormulario is null resets the original id to null.
            if (FormularioSelected != null)
            {
                _IdformularioOriginal = FormularioSelected.mi_IdFormulario;
            }

            // Both lists are shared by every recursive CheckGrids call, so tables from grids at
            // any depth are compared against each other.
            List<string> plstTablas = new List<string>();
            List<string> plstTablasDup = new List<string>();

            // Se debe chequear que una tabla se use solo en una grilla, sino error
            CheckGrids(pdefFormulario.Secciones.OfType<Seccion>().ToList(), plstTablas, plstTablasDup);
            
            // Example: grids bound to tables A, B and A give plstTablasDup = [A], and the message
            // becomes the localized text followed by ": A.". Nothing is sent to the model in that
            // case.
            if ( plstTablasDup.Count > 0 )
            {
                throw new FunctionalException( string.Format("{0}: {1}.",
                    StringLibraryHelper.GetString("vwDiseñarFormularioView|msgTablaEnMultiplesGrillas"),
                    string.Join(",",  plstTablasDup ) ) );
            }

            // Examples: no selection and no id gives a create. A selected form with id 12 gives an
            // update of 12. No selection but id 7 from the activity handler gives an update of 7.
            // A selected placeholder with a null id gives a create.
            if (!_IdformularioOriginal.HasValue && (FormularioSelected == null || FormularioSelected.mi_IdFormulario == null))
            {
                _model.SaveFormulario(iIdActividad, null, oProyecto, pdefFormulario, pDiseñoFinalizado, true, _esReutilizarFormulario, pesRealizarActivityEnd);
            }
            else
            {
                _model.SaveFormulario(iIdActividad, _IdformularioOriginal, oProyecto, pdefFormulario, pDiseñoFinalizado, false, false, pesRealizarActivityEnd);
            }
        }

        /// <summary>
        /// Recorre recursivamente la lista para ver si tiene elementos de controlType Adjunto, devuelde la cantidad
        /// </summary>
        /// <param name="pSecciones"></param>
        /// <param name="iControlsExistCount"></param>
        private void ExistControlTypeAdjunto(List<Seccion> pSecciones, ref int iControlsExistCount)
        {
            // A null section list leaves the count unchanged. The caller must start the counter at
            // the value it wants to add to, usually zero.
            if (pSecciones != null)
            {
                foreach (Seccion oSeccion in pSecciones)
                {
                    if (oSeccion.Columnas != null)
                    {
                        foreach (Columna oColumna in oSeccion.Columnas)
                        {
                            if (oColumna.Controles != null)
                            {
                                foreach (Control oControl in oColumna.Controles)
                                {
                                    // Attachment controls add one each. A grid is not counted
                                    // itself, but its inner sections are searched, so one
                                    // attachment beside a grid holding two more gives 3.
                                    if (oControl is ArchivoAdjunto)
                                    {
                                        iControlsExistCount += 1;
                                    }
                                    else if (oControl is Grilla)
                                    {
                                        Grilla oGrilla = (Grilla)oControl;
                                        ExistControlTypeAdjunto(oGrilla.Secciones.OfType<Seccion>().ToList(), ref iControlsExistCount);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recorre recursivamente la lista para ver si tiene elementos de controlType Grilla, que ya se utilizaron, 
        /// Error!! no se puede utilizar una tabla en dos grillas diferentes
        /// </summary>
        private void CheckGrids(List<Seccion> pSecciones, List<string> plstTablas, List<string> plstTablasDup)
        {
            // Walks sections, then columns, then controls, and looks only at Grilla controls and
            // the sections nested inside them.
            if (pSecciones != null)
            {
                foreach (Seccion oSeccion in pSecciones)
                {
                    if (oSeccion.Columnas != null)
                    {
                        foreach (Columna oColumna in oSeccion.Columnas)
                        {
                            if (oColumna.Controles != null)
                            {
                                foreach (Control oControl in oColumna.Controles)
                                {
                                    if (oControl is Grilla)
                                    {
                                        Grilla oGrilla = (Grilla)oControl;
                                        // A grid with no table name is left out of the duplicate
                                        // check, but its nested sections are still walked.
                                        if ( ! string.IsNullOrEmpty( oGrilla.Tabla ) )
                                        {
                                            // First sighting of a table goes to plstTablas. Later
                                            // sightings put it in plstTablasDup once. With A used
                                            // three times, plstTablasDup holds A only once.
                                            // Matching is exact string equality, so names
                                            // differing only in case count as different tables.
                                            if (!plstTablas.Contains(oGrilla.Tabla))
                                            {
                                                plstTablas.Add(oGrilla.Tabla);
                                            }
                                            else
                                            {
                                                if (!plstTablasDup.Contains(oGrilla.Tabla))
                                                {
                                                    plstTablasDup.Add(oGrilla.Tabla);
                                                }
                                            }
                                        }

                                        if (oGrilla.Secciones != null)
                                        {
                                            // Nested grids share the same lists, so a table used
                                            // by an outer grid and by a grid inside it is reported
                                            // as a duplicate.
                                            CheckGrids(oGrilla.Secciones.OfType<Seccion>().ToList(), plstTablas, plstTablasDup );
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
        /// Sends the current tree, converted to a FormularioDef, with the project for a deploy
        /// package. OnDownloadDeployCompleted stores the bytes and clears IsBusy. Unlike
        /// GuardarForm, this runs no grid-table check.
        /// </summary>
        public void DownloadDeploy()
        {
            
            ProyectoBE oProyecto = SetProyecto();
            // If the conversion throws FunctionalException, no request is sent and IsBusy is not
            // set.
            _model.DownloadFrontEnd(oProyecto, ObtenerFormDefinition());
            IsBusy = true;
        }


        /// <summary>
        /// Asks for a preview URL of the current design. The result is forwarded by
        /// _model_GetUrlPReviweFormCompleted.
        /// </summary>
        public void ObtenerVistaPrevia()
        {
            ProyectoBE oProyecto = SetProyecto();
            IsBusy = true;
            // The conversion runs after IsBusy is set. A FunctionalException from the casts
            // propagates from here with IsBusy already true.
            _model.GetUrlPreviewForm(oProyecto, ObtenerFormDefinition());
        }

        /// <summary>
        /// The result reaches _model_GetFormulariosByIdProcesoCompleted, which puts a placeholder
        /// at index 0 before publishing Formularios.
        /// </summary>
        public void ObtenerFormulariosByIdProceso(int pIdProceso)
        {
            _model.GetFormulariosByIdProceso(pIdProceso, true);
        }

        /// <summary>
        /// Does nothing when nothing is selected or the placeholder is selected, since the
        /// placeholder's id is null. A loaded definition is appended to NodoRoot by
        /// _model_GetFormDefinitionCompleted.
        /// </summary>
        public void ObtenerDefinicionFormularioSelected()
        {
            if (FormularioSelected != null && FormularioSelected.mi_IdFormulario.HasValue)
            {
                _model.GetFormDefinition((int)FormularioSelected.mi_IdFormulario);
            }
        }

        /// <summary>
        /// Same flow as ObtenerDefinicionFormularioSelected. The reused form's definition lands in
        /// the same NodoRoot tree.
        /// </summary>
        public void ObtenerDefinicionFormularioReutilizarSelected()
        {
            if (FormularioReutilizarSelected != null && FormularioReutilizarSelected.mi_IdFormulario.HasValue)
            {
                _model.GetFormDefinition((int)FormularioReutilizarSelected.mi_IdFormulario);
            }
        }

        /// <summary>
        /// Obtiene lista de combobox de todos los formularios
        /// </summary>
        public ObservableCollection<Seccion> ObtenerComboBoxTodos(bool IncluirTextBox, Guid pKey)
        {
            // Each section that holds a match becomes a flat Seccion with a single column. Only
            // direct controls of the designer's columns are looked at; controls inside grids are
            // not. Multi-select lists are not included.
            ObservableCollection<Seccion> olstFormulariosFinal = new ObservableCollection<Seccion>();
            // With an empty tree the result is an empty collection, not null.
            if (NodoRoot != null && NodoRoot.Items.Count > 0)
            {
                foreach (FormularioItem item in NodoRoot.Items[0].Items)
                {
                    if (item.ControlType == DiseñarFormulario_TipoControl.Seccion)
                    {
                        Seccion oSeccion = new Seccion();
                        oSeccion.Nombre = item.ControlLabel;
                        // The section item must carry SectionProperties, because this cast throws
                        // InvalidCastException otherwise.
                        oSeccion.Key = ((SectionProperties)item.ControlProperties).KEY;
                        oSeccion.Columnas =  new ObservableCollection<Columna>();
                        // Every matching control from all designer columns of the section goes
                        // into this one column, so column layout is not preserved.
                        oSeccion.Columnas.Add( new Columna() );
                        oSeccion.Columnas[0].Controles =  new ObservableCollection<Control>();
                        foreach (FormularioItem item2 in item.Items)
                        {
                            if (item2.ControlType == DiseñarFormulario_TipoControl.Columna)
                            {
                                foreach (FormularioItem item3 in item2.Items)
                                {
                                    // Reset for each control. When the properties have no KEY
                                    // property, the key stays Guid.Empty, and the control is
                                    // excluded only if pKey is also Guid.Empty.
                                    Guid uidKey = Guid.Empty;
                                    if (item3.ControlType == DiseñarFormulario_TipoControl.ListaDesplegable)
                                    {
                                        if (item3.ControlProperties.GetType().GetProperty("KEY") != null)
                                        {
                                            // The KEY property must hold a Guid, since the
                                            // unboxing cast throws otherwise.
                                            uidKey = (Guid)item3.ControlProperties.GetType().GetProperty("KEY").GetValue(item3.ControlProperties, null);
                                        }
                                        // Skips the control whose key is pKey, so a caller can
                                        // list every other list or text box. Comparing the
                                        // ToString forms matches comparing the Guids.
                                        if (uidKey.ToString() != pKey.ToString())
                                        {
                                            // Uses false so that a list with no configuration is
                                            // still included here instead of throwing, as it would
                                            // in ObtenerControles.
                                            oSeccion.Columnas[0].Controles.Add(CastComboPropertiesToComboBE(item3, false));
                                        }
                                    }
                                    // Example: a section with a list keyed K1, a text box keyed K2
                                    // and a label. With pKey = K1 and IncluirTextBox true, the
                                    // section is returned holding only the text box. With
                                    // IncluirTextBox false, it holds nothing and is dropped.
                                    if (IncluirTextBox && item3.ControlType == DiseñarFormulario_TipoControl.CajaTexto)
                                    {
                                        if (item3.ControlProperties.GetType().GetProperty("KEY") != null)
                                        {
                                            uidKey = (Guid)item3.ControlProperties.GetType().GetProperty("KEY").GetValue(item3.ControlProperties, null);
                                        }
                                        if (uidKey.ToString() != pKey.ToString())
                                        {
                                            oSeccion.Columnas[0].Controles.Add(CastTextBoxPropertiesToTextBoxBE(item3));
                                        }
                                    }
                                }
                            }
                        }
                        // Sections with no matching controls are left out of the result.
                        if (oSeccion.Columnas[0].Controles.Count > 0)
                        {
                            olstFormulariosFinal.Add(oSeccion);
                        }
                    }
                }
            }
            return olstFormulariosFinal;
        }

        /// <summary>
        /// Con toda la estructura de diseñar formulario, la convierte a FormularioDef (Entidad de negocio)
        /// </summary>
        public FormularioDef ObtenerFormDefinition()
        {
            // Null is returned when the tree is empty. Callers that send it to the model pass that
            // null on.
            FormularioDef defFormulario = null;
            if (NodoRoot != null && NodoRoot.Items.Count > 0)
            {
                defFormulario = new FormularioDef();
                // Items[0] must carry FormularioProperties. Otherwise the as-cast gives null and
                // the next line throws NullReferenceException.
                FormularioProperties oFormProperties = NodoRoot.Items[0].ControlProperties as FormularioProperties;
                defFormulario.Nombre = oFormProperties.Name;
                defFormulario.Titulo = oFormProperties.Titulo;
                // Without an original id, IdFormulario keeps the entity's default, which marks a
                // form not yet stored.
                if (_IdformularioOriginal.HasValue)
                {
                    defFormulario.IdFormulario = _IdformularioOriginal.Value;
                }
                // The bool becomes "True" or "False". CastFormDefinitionBEtoFormularioItem reads
                // it back with Convert.ToBoolean, so the flag round-trips.
                defFormulario.Adjunto = NodoRoot.Items[0].AdjuntoLabel.ToString();
                defFormulario.EvitaHacerActivityEnd = NodoRoot.Items[0].EvitaHacerActivityEnd;
                defFormulario.CompatibilidadMobile = NodoRoot.Items[0].CompatibilidadMobile;
                // Only the first root item is converted. Any later root items, for example a
                // definition appended after SetDefaultItems, are ignored.
                defFormulario.Secciones = ObtenerSecciones(NodoRoot.Items[0]);
            }

            return defFormulario;
        }

        /// <summary>
        /// Only children of type Seccion are turned into sections. Other child types are skipped.
        /// Each section's Key comes from its properties as is.
        /// </summary>
        public ObservableCollection<Seccion> ObtenerSecciones(FormularioItem pItemFormPadre)
        {
            ObservableCollection<Seccion> plstSecciones = new ObservableCollection<Seccion>();
            foreach (FormularioItem oItemSeccion in pItemFormPadre.Items)
            {
                if (oItemSeccion.ControlType == DiseñarFormulario_TipoControl.Seccion)
                {
                    SectionProperties oSeccionProperties = oItemSeccion.ControlProperties as SectionProperties;
                    Seccion oSeccion = new Seccion();
                    oSeccion.Nombre = oSeccionProperties.Descripcion;
                    oSeccion.Key = oSeccionProperties.KEY;
                    oSeccion.Columnas = ObtenerColumnas(oItemSeccion);
                    plstSecciones.Add(oSeccion);
                }
            }
            return plstSecciones;
        }

        /// <summary>
        /// Only Columna children are kept. Top-level columns pass false, so their controls are
        /// marked as not inside a grid.
        /// </summary>
        public ObservableCollection<Columna> ObtenerColumnas(FormularioItem pItemSeccion)
        {
            ObservableCollection<Columna> plstColumnas = new ObservableCollection<Columna>();
            foreach (FormularioItem oItemColumna in pItemSeccion.Items)
            {
                if (oItemColumna.ControlType == DiseñarFormulario_TipoControl.Columna)
                {
                    Columna oColumna = new Columna();
                    ColumnProperties oColumnaProperties = oItemColumna.ControlProperties as ColumnProperties;
                    oColumna.Nombre = oColumnaProperties.Descripcion;
                    oColumna.AnchoPorcentaje = oColumnaProperties.AnchoPorcentaje;
                    oColumna.Controles = ObtenerControles(oItemColumna, false);
                    plstColumnas.Add(oColumna);
                }
            }
            return plstColumnas;
        }

        /// <summary>
        /// Static so other code can convert a column's controls and say whether they sit in a grid.
        /// Control types not in the switch leave oControl null and are dropped. A
        /// FunctionalException from a grid, search or list conversion aborts the whole conversion.
        /// </summary>
        public static ObservableCollection<Control> ObtenerControles(FormularioItem pItemColumna, bool bGrilla)
        {
            ObservableCollection<Control> plstControles = new ObservableCollection<Control>();
            foreach (FormularioItem oItemControl in pItemColumna.Items)
            {
                Control oControl = null;
                switch (oItemControl.ControlType)
                {
                    case DiseñarFormulario_TipoControl.CajaTexto:
                        oControl = CastTextBoxPropertiesToTextBoxBE(oItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.Etiqueta:
                        oControl = CastLabelPropertiesToLabelBE(oItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.Calendario:
                        oControl = CastCalendarPropertiesToSelectorFechaBE(oItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.Grilla:
                        oControl = CastGridPropertiesToGrillaBE(oItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.ControlBusqueda:
                        oControl = CastSearchPropertiesToBusquedaBE(oItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.AdjuntoPorItem:
                        oControl = CastFileUploadPropertiesToArchivoAdjuntoBE(oItemControl);
                        break;
                    case DiseñarFormulario_TipoControl.ListaDesplegable:
                        // Passing true makes an unconfigured list throw FunctionalException here.
                        // ObtenerComboBoxTodos passes false instead.
                        oControl = CastComboPropertiesToComboBE(oItemControl, true);
                        break;
                    case DiseñarFormulario_TipoControl.ListaDesplegableMultiSeleccion:
                        oControl = CastComboPropertiesToComboMultiSelectBE(oItemControl, true);
                        break;
                    case DiseñarFormulario_TipoControl.CheckBox:
                        oControl = CastCheckBoxPropToCheckBoxBE(oItemControl);
                        break;
                }

                if (oControl != null)
                {
                    // InsideGrid is set for every converted control from the single bGrilla flag.
                    oControl.InsideGrid = bGrilla;
                    plstControles.Add(oControl);
                }
            }
            return plstControles;
        }

        /// <summary>
        /// The query entity carries only the form id. The handler stores the returned activity and
        /// starts loading that form's definition.
        /// </summary>
        public void ObtenerActividadByIdFormulario(int? pIdForm)
        {
            ActividadBE oActividad = new ActividadBE();
            oActividad.mi_IdFormulario = pIdForm;
            // Removing before adding keeps exactly one subscription however often this method is
            // called. A newly created delegate is equal to the stored one because they share
            // target and method.
            _actividadModel.GetActividadByParamCompleted -= new RoutedPropertyChangedEventHandler<ActividadBE>(_actividadModel_GetActividadByParamCompleted);
            _actividadModel.GetActividadByParamCompleted += new RoutedPropertyChangedEventHandler<ActividadBE>(_actividadModel_GetActividadByParamCompleted);
            _actividadModel.GetActividadByParam(oActividad);
        }

        /// <summary>
        /// Expects a non-null activity, because mi_IdFormulario is read without a check. An
        /// activity with a form id sets the original id and requests its definition, so a later
        /// GuardarForm updates that form.
        /// </summary>
        void _actividadModel_GetActividadByParamCompleted(object sender, RoutedPropertyChangedEventArgs<ActividadBE> e)
        {
            ActividadSelected = e.NewValue;
            if (e.NewValue.mi_IdFormulario.HasValue)
            {
                _IdformularioOriginal = new int?(e.NewValue.mi_IdFormulario.Value);
                _model.GetFormDefinition(e.NewValue.mi_IdFormulario.Value);
            }
            // Raised once the definition request has been sent, not after the definition has
            // arrived.
            if (GetActividadCompleted != null)
            {
                GetActividadCompleted(this, new RoutedPropertyChangedEventArgs<ActividadBE>(null, e.NewValue));
            }
        }

        /// <summary>
        /// Requests all attributes for the process in App.IdProceso, using a fresh model with a
        /// cleared cache each time. No completion handler is attached to _atributoModel in this
        /// class.
        /// </summary>
        public void ObtenerAtributos()
        {
            AtributoBE oAtributoBE = new AtributoBE();
            oAtributoBE.mi_IdProceso = Jalrevik.Forms.FrontEnd.Silverlight.App.IdProceso;
            _atributoModel = new AtributoModel();
            _atributoModel.ClearAtributosCache();
            _atributoModel.GetAllAtributesByProcesoByOrigenDatosTabla( oAtributoBE );
        }


        #region Cast UserControl to Entity

        /// <summary>
        /// Converts a text box design node into its entity. ComentarioConfig, OrigenDatos and
        /// AtributoCampo must be non-null, and AtributoCampo.mi_IdAtributo must have a value,
        /// because .Value throws InvalidOperationException otherwise.
        /// </summary>
        private static TextBox CastTextBoxPropertiesToTextBoxBE(FormularioItem pitemControl)
        {
            TextBox oControlBE = new TextBox();
            oControlBE.TipoDeControl = TipoControl.TextBox;
            TexboxProperties oControl = pitemControl.ControlProperties as TexboxProperties;
            oControlBE.Comentario = oControl.ComentarioConfig.Comentario;
            oControlBE.Descripcion = oControl.Descripcion;
            // Nombre and Descripcion both take the designer description, and the reverse cast
            // reads only Descripcion.
            oControlBE.Nombre = oControl.Descripcion;
            oControlBE.Requerido = oControl.Requerido;
            oControlBE.SoloLectura = oControl.SoloLectura;
            oControlBE.MultiLinea = oControl.Multilinea;
            oControlBE.VisibilidadCondicionada = oControl.VisibilidadCondicionada;
            oControlBE.Formula = oControl.Formulas;
            oControlBE.MaxLength = oControl.MaxLength;
            // Copied as is. Unlike the check box and list casts, an empty key is not replaced
            // here. An empty key gets a new value only when a definition is loaded back into the
            // tree.
            oControlBE.Key = oControl.KEY;
            OrigenDeDatos oOrigenDatos = new OrigenDeDatos();
            oOrigenDatos.IdOrigenDatos = oControl.OrigenDatos.mi_IdOrigenDeDatosTabla;
            oOrigenDatos.OrigenDatos = oControl.OrigenDatos.msz_NombreTabla;
            oOrigenDatos.IdAtributoCampo = oControl.AtributoCampo.mi_IdAtributo.Value;
            oOrigenDatos.AtributoCampo = oControl.AtributoCampo.msz_Nombre;
            oOrigenDatos.TipoDato = oControl.AtributoCampo.msz_TipoDeDato;
            oControlBE.OrigenDatos = oOrigenDatos;
            // A validation whose runtime type is exactly the base Validacion is dropped. Only
            // instances of derived types reach the entity.
            if (oControl.Validaciones != null && oControl.Validaciones.GetType() != typeof(Validacion))
            {
                oControlBE.ValidacionControl = oControl.Validaciones;
            }
            return oControlBE;
        }

        /// <summary>
        /// Public and static, unlike most casts, so it can be called from outside this class. It
        /// copies no validations.
        /// </summary>
        public static CheckBox CastCheckBoxPropToCheckBoxBE(FormularioItem pCheckBoxControl)
        {
            CheckBox oControlBE = new CheckBox() { TipoDeControl = TipoControl.CheckBox };
            CheckBoxProperties oControl = pCheckBoxControl.ControlProperties as CheckBoxProperties;
            oControlBE.Comentario = oControl.ComentarioConfig.Comentario;
            oControlBE.Descripcion = oControl.Descripcion;
            oControlBE.Nombre = oControl.Descripcion;
            oControlBE.Requerido = oControl.Requerido;
            oControlBE.SoloLectura = oControl.SoloLectura;
            oControlBE.VisibilidadCondicionada = oControl.VisibilidadCondicionada;
            // An empty key is replaced and written back into the designer properties, so later
            // conversions of the same node keep the same key.
            if ( oControl.KEY == Guid.Empty )
            {
                oControl.KEY = Guid.NewGuid();
            }
            oControlBE.Key = oControl.KEY;
            OrigenDeDatos oOrigenDatos = new OrigenDeDatos();
            oOrigenDatos.IdOrigenDatos = oControl.OrigenDatos.mi_IdOrigenDeDatosTabla;
            oOrigenDatos.OrigenDatos = oControl.OrigenDatos.msz_NombreTabla;
            oOrigenDatos.IdAtributoCampo = oControl.AtributoCampo.mi_IdAtributo.Value;
            oOrigenDatos.AtributoCampo = oControl.AtributoCampo.msz_Nombre;
            oOrigenDatos.TipoDato = oControl.AtributoCampo.msz_TipoDeDato;
            oControlBE.OrigenDatos = oOrigenDatos;
            return oControlBE;
        }

        /// <summary>
        /// Converts a drop-down list node. realizarControlException decides whether a missing list
        /// configuration is an error; ObtenerControles passes true and ObtenerComboBoxTodos passes
        /// false.
        /// </summary>
        private static Combo CastComboPropertiesToComboBE(FormularioItem pitemComboControl, bool realizarControlException)
        {
            Combo oComboBE = new Combo();
            oComboBE.TipoDeControl = TipoControl.Combo;
            ComboProperties oControl = pitemComboControl.ControlProperties as ComboProperties;
            oComboBE.Comentario = oControl.ComentarioConfig.Comentario;
            oComboBE.Descripcion = oControl.Descripcion;
            oComboBE.Nombre = oControl.Descripcion;
            oComboBE.Requerido = oControl.Requerido;
            oComboBE.SoloLectura = oControl.SoloLectura;
            oComboBE.VisibilidadCondicionada = oControl.VisibilidadCondicionada;
            // Writes the new key back into the designer properties, as the check box cast does, so
            // the key is stable across saves.
            if ( oControl.KEY == Guid.Empty )
            {
                oControl.KEY = Guid.NewGuid();
            }
            oComboBE.Key = oControl.KEY;
            OrigenDeDatos oOrigenDatos = new OrigenDeDatos();
            oOrigenDatos.IdOrigenDatos = oControl.OrigenDatos.mi_IdOrigenDeDatosTabla;
            oOrigenDatos.OrigenDatos = oControl.OrigenDatos.msz_NombreTabla;
            oOrigenDatos.IdAtributoCampo = oControl.AtributoCampo.mi_IdAtributo.Value;
            oOrigenDatos.AtributoCampo = oControl.AtributoCampo.msz_Nombre;
            oOrigenDatos.TipoDato = oControl.AtributoCampo.msz_TipoDeDato;
            oComboBE.OrigenDatos = oOrigenDatos;
            oComboBE.ConfiguracionLista = oControl.ConfiguracionLista;
            if (realizarControlException)
            {
                // The list needs either a dynamic or a fixed configuration. Otherwise the message
                // names the control by its description.
                if (oComboBE.ConfiguracionLista == null || (oComboBE.ConfiguracionLista.ListaDinamica == null && oComboBE.ConfiguracionLista.ListaFija == null))
                {
                    throw new FunctionalException(string.Format("{0} {1}", StringLibraryHelper.GetString("vwDiseñarFormularioView|errorConfigurarListaDesplegable"), oComboBE.Descripcion));
                }
            }
            // When both kinds are set, the dynamic list wins. When neither is set, which can only
            // happen with the check off, TipoDeLista keeps its default.
            if (oComboBE.ConfiguracionLista != null && oComboBE.ConfiguracionLista.ListaDinamica != null)
            {
                oComboBE.TipoDeLista = TipoLista.ListaDinamica;
            }
            else if (oComboBE.ConfiguracionLista != null && oComboBE.ConfiguracionLista.ListaFija != null)
            {
                oComboBE.TipoDeLista = TipoLista.ListaFija;
            }
            if (oControl.Validaciones != null && oControl.Validaciones.GetType() != typeof(Validacion))
            {
                oComboBE.ValidacionControl = oControl.Validaciones;
            }
            oComboBE.Ordenamiento = oControl.Ordenamiento;
            return oComboBE;
        }

        /// <summary>
        /// Converts a multi-select list. Its source comes from EntidadPrimaria and
        /// EntidadPrimariaClave rather than OrigenDatos, and it also needs
        /// Destino.ConfigDestinoDeDatos for where selections are written.
        /// </summary>
        private static ComboMultiSelect CastComboPropertiesToComboMultiSelectBE(FormularioItem pitemComboControl, 
            bool realizarControlException)
        {
            ComboMultiSelect oComboBE = new ComboMultiSelect();
            oComboBE.TipoDeControl = TipoControl.ComboMultiSelect;
            ComboMultiSelectProperties oControl = pitemComboControl.ControlProperties as ComboMultiSelectProperties;
            oComboBE.Comentario = oControl.ComentarioConfig.Comentario;
            oComboBE.Descripcion = oControl.Descripcion;
            oComboBE.Nombre = oControl.Descripcion;
            oComboBE.Requerido = oControl.Requerido;
            oComboBE.SoloLectura = oControl.SoloLectura;
            oComboBE.VisibilidadCondicionada = oControl.VisibilidadCondicionada;
            if ( oControl.KEY == Guid.Empty )
            {
                oControl.KEY = Guid.NewGuid();
            }
            oComboBE.Key = oControl.KEY;
            OrigenDeDatos oOrigenDatos = new OrigenDeDatos();
            oOrigenDatos.IdOrigenDatos = oControl.EntidadPrimaria.mi_IdOrigenDeDatosTabla;
            oOrigenDatos.OrigenDatos = oControl.EntidadPrimaria.msz_NombreTabla;
            oOrigenDatos.IdAtributoCampo = oControl.EntidadPrimariaClave.mi_IdAtributo.Value;
            oOrigenDatos.AtributoCampo = oControl.EntidadPrimariaClave.msz_Nombre;
            oOrigenDatos.TipoDato = oControl.EntidadPrimariaClave.msz_TipoDeDato;
            oComboBE.OrigenDatos = oOrigenDatos;
            // Copies the destination field by field into a new DestinoDeDatos. The reverse cast
            // stores the entity's DestinoDatos whole.
            DestinoDeDatos oDestino = new DestinoDeDatos();
            oDestino.IdOrigenDatos = oControl.Destino.ConfigDestinoDeDatos.IdOrigenDatos;
            oDestino.OrigenDatos = oControl.Destino.ConfigDestinoDeDatos.OrigenDatos;
            oDestino.ClaveExternaIdAtributo = oControl.Destino.ConfigDestinoDeDatos.ClaveExternaIdAtributo;
            oDestino.ClaveExternaNombre = oControl.Destino.ConfigDestinoDeDatos.ClaveExternaNombre;
            oDestino.ClaveExternaTipoDeDato = oControl.Destino.ConfigDestinoDeDatos.ClaveExternaTipoDeDato;
            oDestino.CampoValorIdAtributo = oControl.Destino.ConfigDestinoDeDatos.CampoValorIdAtributo;
            oDestino.CampoValorNombre = oControl.Destino.ConfigDestinoDeDatos.CampoValorNombre;
            oDestino.CampoValorTipoDeDato = oControl.Destino.ConfigDestinoDeDatos.CampoValorTipoDeDato;
            oComboBE.DestinoDatos = oDestino;
            oComboBE.ConfiguracionLista = oControl.ConfiguracionLista;
            if ( realizarControlException )
            {
                if ( oComboBE.ConfiguracionLista == null || 
                    (oComboBE.ConfiguracionLista.ListaDinamica == null && oComboBE.ConfiguracionLista.ListaFija == null) )
                {
                    throw new FunctionalException(string.Format("{0} {1}", 
                        StringLibraryHelper.GetString("vwDiseñarFormularioView|errorConfigurarListaDesplegable"), 
                        oComboBE.Descripcion));
                }
            }
            // ConfiguracionLista is read without a null check. The check above has already thrown
            // for null when realizarControlException is true, which every call in this file
            // passes.
            if ( oComboBE.ConfiguracionLista.ListaDinamica != null )
            {
                oComboBE.TipoDeLista = TipoLista.ListaDinamica;
            }
            else if (oComboBE.ConfiguracionLista.ListaFija != null)
            {
                oComboBE.TipoDeLista = TipoLista.ListaFija;
            }
            if (oControl.Validaciones != null && oControl.Validaciones.GetType() != typeof(Validacion))
            {
                oComboBE.ValidacionControl = oControl.Validaciones;
            }
            oComboBE.Ordenamiento = oControl.Ordenamiento;
            return oComboBE;
        }

        /// <summary>
        /// Converts a date picker node. Its key is copied without replacement, and
        /// AtributoCampo.mi_IdAtributo must have a value.
        /// </summary>
        private static SelectorFecha CastCalendarPropertiesToSelectorFechaBE(FormularioItem pitemSelectorFechaControl)
        {
            SelectorFecha oSelectorFechaBE = new SelectorFecha();
            oSelectorFechaBE.TipoDeControl = TipoControl.SelectorFecha;
            CalendarProperties oControl = pitemSelectorFechaControl.ControlProperties as CalendarProperties;
            oSelectorFechaBE.Comentario = oControl.ComentarioConfig.Comentario;
            oSelectorFechaBE.Descripcion = oControl.Descripcion;
            oSelectorFechaBE.Nombre = oControl.Descripcion;
            oSelectorFechaBE.Requerido = oControl.Requerido;
            oSelectorFechaBE.SoloLectura = oControl.SoloLectura;
            string sHoy = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|calendarDefaultValueHOY");
            // The localized "today" text from the string library is stored as the token "HOY".
            // Other values pass through unchanged. The reverse cast turns "HOY" back into the
            // localized text, so the token never depends on the UI language.
            if (oControl.DefaultValue == sHoy)
            {
                oSelectorFechaBE.DefaultValue = "HOY";
            }
            else
            {
                oSelectorFechaBE.DefaultValue = oControl.DefaultValue; 
            }
            oSelectorFechaBE.VisibilidadCondicionada = oControl.VisibilidadCondicionada;
            oSelectorFechaBE.Key = oControl.KEY;
            OrigenDeDatos oOrigenDatos = new OrigenDeDatos();
            oOrigenDatos.IdOrigenDatos = oControl.OrigenDatos.mi_IdOrigenDeDatosTabla;
            oOrigenDatos.OrigenDatos = oControl.OrigenDatos.msz_NombreTabla;
            oOrigenDatos.IdAtributoCampo = oControl.AtributoCampo.mi_IdAtributo.Value;
            oOrigenDatos.AtributoCampo = oControl.AtributoCampo.msz_Nombre;
            oOrigenDatos.TipoDato = oControl.AtributoCampo.msz_TipoDeDato;
            oSelectorFechaBE.OrigenDatos = oOrigenDatos;
            if (oControl.Validaciones != null && oControl.Validaciones.GetType() != typeof(Validacion))
            {
                oSelectorFechaBE.ValidacionControl = oControl.Validaciones;
            }
            return oSelectorFechaBE;
        }

        /// <summary>
        /// Labels carry only key, description and visibility rule. No data source, comment or
        /// validation is copied.
        /// </summary>
        private static Label CastLabelPropertiesToLabelBE(FormularioItem pitemLabelControl)
        {
            Label oLabelBE = new Label() { TipoDeControl = TipoControl.Label };
            LabelProperties oControl = pitemLabelControl.ControlProperties as LabelProperties;
            oLabelBE.Key = oControl.KEY;
            oLabelBE.Descripcion = oControl.Descripcion;
            oLabelBE.VisibilidadCondicionada = oControl.VisibilidadCondicionada;
            return oLabelBE;
        }

        /// <summary>
        /// Converts a grid node. Everything except comment, key and visibility comes from
        /// Configuracion.ConfigGrilla, which the reverse cast sets to the loaded Grilla entity
        /// itself.
        /// </summary>
        private static Grilla CastGridPropertiesToGrillaBE(FormularioItem pitemGrillaControl)
        {
            Grilla oGrillaBE = new Grilla() { TipoDeControl = TipoControl.Grilla };
            GridProperties oControl = pitemGrillaControl.ControlProperties as GridProperties;
            oGrillaBE.Comentario = oControl.ComentarioConfig.Comentario;
            // ComentarioConfig and Configuracion must be non-null before this point. A grid with
            // no configuration throws a FunctionalException that does not name the grid.
            if (oControl.Configuracion.ConfigGrilla == null)
            {
                throw new FunctionalException(StringLibraryHelper.GetString("vwDiseñarFormularioView|errorConfigurarGrilla"));
            }
            oGrillaBE.Key = oControl.KEY;
            oGrillaBE.IdTabla = oControl.Configuracion.ConfigGrilla.IdTabla;
            oGrillaBE.AtrId = oControl.Configuracion.ConfigGrilla.AtrId;
            oGrillaBE.Tabla = oControl.Configuracion.ConfigGrilla.Tabla;
            oGrillaBE.VisibilidadCondicionada = oControl.VisibilidadCondicionada;
            oGrillaBE.CamposMostrarEnGrilla = oControl.Configuracion.ConfigGrilla.CamposMostrarEnGrilla;
            oGrillaBE.CampoKey = oControl.Configuracion.ConfigGrilla.CampoKey;
            oGrillaBE.DestTableName = oControl.Configuracion.ConfigGrilla.DestTableName;
            oGrillaBE.DestTableCampoKey = oControl.Configuracion.ConfigGrilla.DestTableCampoKey;
            // Nested sections are taken from the configuration as entities and are not rebuilt
            // from designer nodes. CheckGrids walks these.
            oGrillaBE.Secciones = oControl.Configuracion.ConfigGrilla.Secciones;
            oGrillaBE.TablaDestinoAltas = oControl.Configuracion.ConfigGrilla.TablaDestinoAltas;
            oGrillaBE.TablaDestinoBajas = oControl.Configuracion.ConfigGrilla.TablaDestinoBajas;
            oGrillaBE.TablaDestinoModificaciones = oControl.Configuracion.ConfigGrilla.TablaDestinoModificaciones;
            return oGrillaBE;
        }

        /// <summary>
        /// Converts an attachment node. The description becomes Nombre, and the reverse cast reads
        /// Nombre back into Descripcion.
        /// </summary>
        private static ArchivoAdjunto CastFileUploadPropertiesToArchivoAdjuntoBE(FormularioItem pitemFileUploadControl)
        {
            ArchivoAdjunto oArchivoAdjuntoBE = new ArchivoAdjunto() { TipoDeControl = TipoControl.ArchivoAdjunto };
            UploadFileProperties oControl = pitemFileUploadControl.ControlProperties as UploadFileProperties;
            oArchivoAdjuntoBE.Key = oControl.KEY;
            oArchivoAdjuntoBE.Nombre = oControl.Descripcion;
            oArchivoAdjuntoBE.VisibilidadCondicionada = oControl.VisibilidadCondicionada;
            OrigenDeDatos oOrigenDatos = new OrigenDeDatos();
            oOrigenDatos.IdOrigenDatos = oControl.OrigenDatos.mi_IdOrigenDeDatosTabla;
            oOrigenDatos.OrigenDatos = oControl.OrigenDatos.msz_NombreTabla;
            oOrigenDatos.IdAtributoCampo = oControl.AtributoCampo.mi_IdAtributo.Value;
            oOrigenDatos.AtributoCampo = oControl.AtributoCampo.msz_Nombre;
            oOrigenDatos.TipoDato = oControl.AtributoCampo.msz_TipoDeDato;
            oArchivoAdjuntoBE.OrigenDatos = oOrigenDatos;
            return oArchivoAdjuntoBE;
        }

        /// <summary>
        /// Converts a search control node. Its data source is filled first, so OrigenDatos and
        /// AtributoCampo must be valid even when the search configuration is missing.
        /// </summary>
        private static Busqueda CastSearchPropertiesToBusquedaBE(FormularioItem pitemSearchControl)
        {
            Busqueda oBusquedaBE = new Busqueda();
            oBusquedaBE.TipoDeControl = TipoControl.Busqueda;
            SearchProperties oControl = pitemSearchControl.ControlProperties as SearchProperties;
            oBusquedaBE.Nombre = oControl.Descripcion;
            oBusquedaBE.Key = oControl.KEY;
            oBusquedaBE.Requerido = oControl.Requerido;
            oBusquedaBE.VisibilidadCondicionada = oControl.VisibilidadCondicionada;
            OrigenDeDatos oOrigenDatos = new OrigenDeDatos();
            oOrigenDatos.IdOrigenDatos = oControl.OrigenDatos.mi_IdOrigenDeDatosTabla;
            oOrigenDatos.OrigenDatos = oControl.OrigenDatos.msz_NombreTabla;
            oOrigenDatos.IdAtributoCampo = oControl.AtributoCampo.mi_IdAtributo.Value;
            oOrigenDatos.AtributoCampo = oControl.AtributoCampo.msz_Nombre;
            oOrigenDatos.TipoDato = oControl.AtributoCampo.msz_TipoDeDato;
            oBusquedaBE.OrigenDatos = oOrigenDatos;
            if (oControl.Configuracion.ConfigBusqueda == null)
            {
                // The control name is appended directly to the localized message, with no
                // separator.
                throw new FunctionalException(StringLibraryHelper.GetString("vwDiseñarFormularioView|errorConfigurarBusqueda") + oBusquedaBE.Nombre);
            }
            oBusquedaBE.IdTabla = oControl.Configuracion.ConfigBusqueda.IdTabla;
            oBusquedaBE.Tabla = oControl.Configuracion.ConfigBusqueda.Tabla;
            oBusquedaBE.IdCampoMostrar = oControl.Configuracion.ConfigBusqueda.IdCampoMostrar;
            oBusquedaBE.CampoMostrar = oControl.Configuracion.ConfigBusqueda.CampoMostrar;
            oBusquedaBE.IdCampoValor = oControl.Configuracion.ConfigBusqueda.IdCampoValor;
            oBusquedaBE.CampoValor = oControl.Configuracion.ConfigBusqueda.CampoValor;
            oBusquedaBE.IdCampoFiltro = oControl.Configuracion.ConfigBusqueda.IdCampoFiltro;
            oBusquedaBE.CampoFiltro = oControl.Configuracion.ConfigBusqueda.CampoFiltro;
            oBusquedaBE.CamposMostrarEnBusqueda = oControl.Configuracion.ConfigBusqueda.CamposMostrarEnBusqueda;
            if (oControl.Validaciones != null && oControl.Validaciones.GetType() != typeof(Validacion))
            {
                oBusquedaBE.ValidacionControl = oControl.Validaciones;
            }
            oBusquedaBE.Comentario = oControl.ComentarioConfig.Comentario;
            return oBusquedaBE;
        }

        #endregion

        /// <summary>
        /// The request is sent before IsBusy is set. _model_FormularioModelCanceled clears the
        /// flag.
        /// </summary>
        public void ActivityCancel()
        {
            _model.ActivityCancel();
            IsBusy = true;
        }

       
        #region Cast Entity to FormItem
        /// <summary>
        /// Rebuilds the form node from a loaded definition, converting each section with its
        /// columns and controls. Secciones must be non-null.
        /// </summary>
        private FormularioItem CastFormDefinitionBEtoFormularioItem(FormularioDef pFormDefinition)
        {
            FormularioItem oFormularioItem;
            FormularioProperties oFormProperties = new FormularioProperties();
            oFormProperties.Name = pFormDefinition.Nombre;
            oFormProperties.Titulo = pFormDefinition.Titulo;
            oFormularioItem = new FormularioItem(pFormDefinition.Nombre, DiseñarFormulario_TipoControl.Formulario, oFormProperties);
            // Adjunto is the "True" or "False" text written by ObtenerFormDefinition. A null
            // string converts to false, and other text throws FormatException.
            oFormularioItem.AdjuntoLabel = Convert.ToBoolean(pFormDefinition.Adjunto);
            oFormularioItem.EvitaHacerActivityEnd = pFormDefinition.EvitaHacerActivityEnd;
            oFormularioItem.CompatibilidadMobile = pFormDefinition.CompatibilidadMobile;
            foreach (Seccion oSeccion in pFormDefinition.Secciones)
            {
                oFormularioItem.Items.Add(CastSeccionBEToSeccionControl(oSeccion));
            }
            return oFormularioItem;
        }

        /// <summary>
        /// Static reverse of ObtenerSecciones for one section.
        /// </summary>
        private static FormularioItem CastSeccionBEToSeccionControl(Seccion pSeccion)
        {
            FormularioItem oSeccionItem;
            SectionProperties oSectionProperties = new SectionProperties();
            oSectionProperties.Descripcion = pSeccion.Nombre;
            oSectionProperties.KEY = pSeccion.Key;
            // An empty key is replaced on the entity itself and then copied into the properties.
            // That overwrites the assignment two lines up, so section and node end up with the
            // same new key.
            if ( pSeccion.Key == Guid.Empty )
            {
                pSeccion.Key = Guid.NewGuid();
            }
            oSectionProperties.KEY = pSeccion.Key;
            oSeccionItem = new FormularioItem(pSeccion.Nombre, DiseñarFormulario_TipoControl.Seccion, oSectionProperties);
            foreach (Columna oColumnaBE in pSeccion.Columnas)
            {
                oSeccionItem.Items.Add(CastColumnaBEToColumnaControl(oColumnaBE));
            }
            return oSeccionItem;
        }

        /// <summary>
        /// Public reverse of ObtenerColumnas for one column. Inside the loop, the Control-typed
        /// argument selects the private overload below, not this method.
        /// </summary>
        public static FormularioItem CastColumnaBEToColumnaControl(Columna pColumna)
        {
            FormularioItem oColumnaItem;
            ColumnProperties oColumnProperties = new ColumnProperties();
            oColumnProperties.Descripcion = pColumna.Nombre;
            oColumnProperties.AnchoPorcentaje = pColumna.AnchoPorcentaje;
            oColumnaItem = new FormularioItem(pColumna.Nombre, DiseñarFormulario_TipoControl.Columna, oColumnProperties);
            foreach (Control oControl in pColumna.Controles)
            {
                oColumnaItem.Items.Add(CastColumnaBEToColumnaControl(oControl));
            }
            return oColumnaItem;
        }

        /// <summary>
        /// Builds the designer node for one control entity by its TipoDeControl. Each case turns an
        /// empty key into a new Guid on the properties only, leaving the entity's key empty. A type
        /// with no case returns null.
        /// </summary>
        private static FormularioItem CastColumnaBEToColumnaControl(Control pControl)
        {
            FormularioItem oControlItem = null;
            switch (pControl.TipoDeControl)
            {
                case TipoControl.TextBox:
                    TexboxProperties oTextBoxProperties = new TexboxProperties();
                    TextBox oTextBoxBE = pControl as TextBox;
                    oTextBoxProperties.AtributoCampo = new AtributoBE();
                    oTextBoxProperties.Descripcion = oTextBoxBE.Descripcion;
                    // The flat OrigenDatos fields are split back into an AtributoBE and an
                    // OrigenDeDatosTablaBE. The table id goes into both, matching what the forward
                    // casts read.
                    oTextBoxProperties.AtributoCampo.mi_IdAtributo = new int?(oTextBoxBE.OrigenDatos.IdAtributoCampo);
                    oTextBoxProperties.AtributoCampo.msz_Nombre = oTextBoxBE.OrigenDatos.AtributoCampo;
                    oTextBoxProperties.AtributoCampo.msz_TipoDeDato = oTextBoxBE.OrigenDatos.TipoDato;
                    oTextBoxProperties.AtributoCampo.mi_IdOrigenDeDatosTabla = oTextBoxBE.OrigenDatos.IdOrigenDatos;
                    oTextBoxProperties.OrigenDatos = new OrigenDeDatosTablaBE();
                    oTextBoxProperties.OrigenDatos.mi_IdOrigenDeDatosTabla = oTextBoxBE.OrigenDatos.IdOrigenDatos;
                    oTextBoxProperties.OrigenDatos.msz_NombreTabla = oTextBoxBE.OrigenDatos.OrigenDatos;
                    oTextBoxProperties.Requerido = oTextBoxBE.Requerido;
                    oTextBoxProperties.SoloLectura = oTextBoxBE.SoloLectura;
                    oTextBoxProperties.Multilinea = oTextBoxBE.MultiLinea;
                    oTextBoxProperties.Validaciones = oTextBoxBE.ValidacionControl;
                    oTextBoxProperties.ComentarioConfig = new ComentarioEntity();
                    oTextBoxProperties.ComentarioConfig.Comentario = oTextBoxBE.Comentario;
                    oTextBoxProperties.VisibilidadCondicionada = oTextBoxBE.VisibilidadCondicionada;
                    oTextBoxProperties.Formulas = oTextBoxBE.Formula;
                    oTextBoxProperties.MaxLength = oTextBoxBE.MaxLength;
                    oTextBoxProperties.KEY = ((oTextBoxBE.Key == Guid.Empty) ? Guid.NewGuid() : oTextBoxBE.Key);
                    oControlItem = new FormularioItem(oTextBoxBE.Descripcion, DiseñarFormulario_TipoControl.CajaTexto, oTextBoxProperties);
                    break;
                case TipoControl.Label:
                    LabelProperties oLabelProperties = new LabelProperties();
                    Label oLabelBE = pControl as Label;
                    oLabelProperties.Descripcion = oLabelBE.Descripcion;
                    oLabelProperties.VisibilidadCondicionada = oLabelBE.VisibilidadCondicionada;
                    oLabelProperties.KEY = ((oLabelBE.Key == Guid.Empty) ? Guid.NewGuid() : oLabelBE.Key);
                    oControlItem = new FormularioItem(oLabelBE.Descripcion, DiseñarFormulario_TipoControl.Etiqueta, oLabelProperties);
                    break;
                case TipoControl.SelectorFecha:
                    CalendarProperties oCalendarProperties = new CalendarProperties();
                    SelectorFecha oCalendarioBE = pControl as SelectorFecha;
                    oCalendarProperties.Descripcion = oCalendarioBE.Descripcion;
                    oCalendarProperties.KEY = ((oCalendarioBE.Key == Guid.Empty) ? Guid.NewGuid() : oCalendarioBE.Key);
                    oCalendarProperties.AtributoCampo = new AtributoBE();
                    oCalendarProperties.AtributoCampo.mi_IdAtributo = new int?(oCalendarioBE.OrigenDatos.IdAtributoCampo);
                    oCalendarProperties.AtributoCampo.msz_Nombre = oCalendarioBE.OrigenDatos.AtributoCampo;
                    oCalendarProperties.AtributoCampo.msz_TipoDeDato = oCalendarioBE.OrigenDatos.TipoDato;
                    oCalendarProperties.AtributoCampo.mi_IdOrigenDeDatosTabla = oCalendarioBE.OrigenDatos.IdOrigenDatos;
                    oCalendarProperties.OrigenDatos = new OrigenDeDatosTablaBE();
                    oCalendarProperties.OrigenDatos.mi_IdOrigenDeDatosTabla = oCalendarioBE.OrigenDatos.IdOrigenDatos;
                    oCalendarProperties.OrigenDatos.msz_NombreTabla = oCalendarioBE.OrigenDatos.OrigenDatos;
                    oCalendarProperties.ComentarioConfig = new ComentarioEntity();
                    oCalendarProperties.ComentarioConfig.Comentario = oCalendarioBE.Comentario;
                    oCalendarProperties.Requerido = oCalendarioBE.Requerido;
                    oCalendarProperties.SoloLectura = oCalendarioBE.SoloLectura;
                    oCalendarProperties.Validaciones = oCalendarioBE.ValidacionControl;
                    string sHoy = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|calendarDefaultValueHOY");
                    // Reverses the forward date cast: the stored token "HOY" becomes the localized
                    // "today" text, so the property grid shows it in the current language.
                    if (oCalendarioBE.DefaultValue == "HOY")
                    {
                        oCalendarProperties.DefaultValue = sHoy;
                    }
                    else
                    {
                        oCalendarProperties.DefaultValue = oCalendarioBE.DefaultValue;
                    }
                    oCalendarProperties.VisibilidadCondicionada = oCalendarioBE.VisibilidadCondicionada;
                    oControlItem = new FormularioItem(oCalendarioBE.Descripcion, DiseñarFormulario_TipoControl.Calendario, oCalendarProperties);
                    break;
                case TipoControl.Combo:
                    ComboProperties oComboProperties = new ComboProperties();
                    Combo oComboBE = pControl as Combo;
                    oComboProperties.Descripcion = oComboBE.Descripcion;
                    oComboProperties.KEY = ((oComboBE.Key == Guid.Empty) ? Guid.NewGuid() : oComboBE.Key);
                    oComboProperties.AtributoCampo = new AtributoBE();
                    oComboProperties.AtributoCampo.mi_IdAtributo = new int?(oComboBE.OrigenDatos.IdAtributoCampo);
                    oComboProperties.AtributoCampo.msz_Nombre = oComboBE.OrigenDatos.AtributoCampo;
                    oComboProperties.AtributoCampo.msz_TipoDeDato = oComboBE.OrigenDatos.TipoDato;
                    oComboProperties.AtributoCampo.mi_IdOrigenDeDatosTabla = oComboBE.OrigenDatos.IdOrigenDatos;
                    oComboProperties.OrigenDatos = new OrigenDeDatosTablaBE();
                    oComboProperties.OrigenDatos.mi_IdOrigenDeDatosTabla = oComboBE.OrigenDatos.IdOrigenDatos;
                    oComboProperties.OrigenDatos.msz_NombreTabla = oComboBE.OrigenDatos.OrigenDatos;
                    oComboProperties.ComentarioConfig = new ComentarioEntity();
                    oComboProperties.ComentarioConfig.Comentario = oComboBE.Comentario;
                    oComboProperties.ConfiguracionLista = oComboBE.ConfiguracionLista;
                    oComboProperties.Requerido = oComboBE.Requerido;
                    oComboProperties.SoloLectura = oComboBE.SoloLectura;
                    oComboProperties.Validaciones = oComboBE.ValidacionControl;
                    oComboProperties.VisibilidadCondicionada = oComboBE.VisibilidadCondicionada;
                    oComboProperties.Ordenamiento = oComboBE.Ordenamiento;
                    oControlItem = new FormularioItem(oComboBE.Descripcion, DiseñarFormulario_TipoControl.ListaDesplegable, oComboProperties);
                    break;
                case TipoControl.Grilla:
                    GridProperties oGridProperties = new GridProperties();
                    Grilla oGrillaBE = pControl as Grilla;
                    oGridProperties.KEY = ((oGrillaBE.Key == Guid.Empty) ? Guid.NewGuid() : oGrillaBE.Key);
                    oGridProperties.ComentarioConfig = new ComentarioEntity();
                    oGridProperties.ComentarioConfig.Comentario = oGrillaBE.Comentario;
                    GrillaConfigEntity oGrillaConfigEntity = new GrillaConfigEntity();
                    oGridProperties.Configuracion = oGrillaConfigEntity;
                    // The whole Grilla entity becomes the grid configuration, so
                    // CastGridPropertiesToGrillaBE later reads table, key fields and nested
                    // sections back from it. The node label is a fixed localized string.
                    oGridProperties.Configuracion.ConfigGrilla = oGrillaBE;
                    oGridProperties.VisibilidadCondicionada = oGrillaBE.VisibilidadCondicionada;
                    oControlItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla"), DiseñarFormulario_TipoControl.Grilla, oGridProperties);
                    break;
                case TipoControl.Busqueda:
                    SearchProperties oSearchProperties = new SearchProperties();
                    Busqueda oSearchBE = pControl as Busqueda;
                    oSearchProperties.Descripcion = oSearchBE.Nombre;
                    oSearchProperties.Requerido = oSearchBE.Requerido;
                    oSearchProperties.KEY = ((oSearchBE.Key == Guid.Empty) ? Guid.NewGuid() : oSearchBE.Key);
                    oSearchProperties.AtributoCampo = new AtributoBE();
                    oSearchProperties.AtributoCampo.mi_IdAtributo = new int?(oSearchBE.OrigenDatos.IdAtributoCampo);
                    oSearchProperties.AtributoCampo.msz_Nombre = oSearchBE.OrigenDatos.AtributoCampo;
                    oSearchProperties.AtributoCampo.msz_TipoDeDato = oSearchBE.OrigenDatos.TipoDato;
                    oSearchProperties.AtributoCampo.mi_IdOrigenDeDatosTabla = oSearchBE.OrigenDatos.IdOrigenDatos;
                    oSearchProperties.OrigenDatos = new OrigenDeDatosTablaBE();
                    oSearchProperties.OrigenDatos.mi_IdOrigenDeDatosTabla = oSearchBE.OrigenDatos.IdOrigenDatos;
                    oSearchProperties.OrigenDatos.msz_NombreTabla = oSearchBE.OrigenDatos.OrigenDatos;
                    oSearchProperties.ComentarioConfig = new ComentarioEntity();
                    oSearchProperties.ComentarioConfig.Comentario = oSearchBE.Comentario;
                    oSearchProperties.Validaciones = oSearchBE.ValidacionControl;
                    BusquedaConfigEntity oConfigEntity = new BusquedaConfigEntity();
                    // The Busqueda entity itself serves as the search configuration, which the
                    // forward cast reads back field by field.
                    oConfigEntity.ConfigBusqueda = oSearchBE;
                    oSearchProperties.Configuracion = oConfigEntity;
                    oSearchProperties.VisibilidadCondicionada = oSearchBE.VisibilidadCondicionada;
                    oControlItem = new FormularioItem(oSearchBE.Nombre, DiseñarFormulario_TipoControl.ControlBusqueda, oSearchProperties);
                    break;
                case TipoControl.ArchivoAdjunto:
                    UploadFileProperties oUploadFileProperties = new UploadFileProperties();
                    ArchivoAdjunto oUploadFileBE = pControl as ArchivoAdjunto;
                    oUploadFileProperties.KEY = ((oUploadFileBE.Key == Guid.Empty) ? Guid.NewGuid() : oUploadFileBE.Key);
                    oUploadFileProperties.Descripcion = oUploadFileBE.Nombre;
                    oUploadFileProperties.AtributoCampo = new AtributoBE();
                    oUploadFileProperties.AtributoCampo.mi_IdAtributo = new int?(oUploadFileBE.OrigenDatos.IdAtributoCampo);
                    oUploadFileProperties.AtributoCampo.msz_Nombre = oUploadFileBE.OrigenDatos.AtributoCampo;
                    oUploadFileProperties.AtributoCampo.msz_TipoDeDato = oUploadFileBE.OrigenDatos.TipoDato;
                    oUploadFileProperties.AtributoCampo.mi_IdOrigenDeDatosTabla = oUploadFileBE.OrigenDatos.IdOrigenDatos;
                    oUploadFileProperties.OrigenDatos = new OrigenDeDatosTablaBE();
                    oUploadFileProperties.OrigenDatos.mi_IdOrigenDeDatosTabla = oUploadFileBE.OrigenDatos.IdOrigenDatos;
                    oUploadFileProperties.OrigenDatos.msz_NombreTabla = oUploadFileBE.OrigenDatos.OrigenDatos;
                    oUploadFileProperties.VisibilidadCondicionada = oUploadFileBE.VisibilidadCondicionada;
                    oControlItem = new FormularioItem(oUploadFileBE.Nombre, DiseñarFormulario_TipoControl.AdjuntoPorItem, oUploadFileProperties);
                    break;
                case TipoControl.ComboMultiSelect:
                    ComboMultiSelectProperties oComboMultiSelectProperties = new ComboMultiSelectProperties();
                    ComboMultiSelect oComboMultiSelectBE = pControl as ComboMultiSelect;
                    oComboMultiSelectProperties.Descripcion = oComboMultiSelectBE.Descripcion;
                    oComboMultiSelectProperties.KEY = ((oComboMultiSelectBE.Key == Guid.Empty) ? Guid.NewGuid() : oComboMultiSelectBE.Key);
                    oComboMultiSelectProperties.EntidadPrimariaClave = new AtributoBE();
                    oComboMultiSelectProperties.EntidadPrimariaClave.mi_IdAtributo = new int?(oComboMultiSelectBE.OrigenDatos.IdAtributoCampo);
                    oComboMultiSelectProperties.EntidadPrimariaClave.msz_Nombre = oComboMultiSelectBE.OrigenDatos.AtributoCampo;
                    oComboMultiSelectProperties.EntidadPrimariaClave.msz_TipoDeDato = oComboMultiSelectBE.OrigenDatos.TipoDato;
                    oComboMultiSelectProperties.EntidadPrimariaClave.mi_IdOrigenDeDatosTabla = oComboMultiSelectBE.OrigenDatos.IdOrigenDatos;
                    oComboMultiSelectProperties.EntidadPrimaria = new OrigenDeDatosTablaBE();
                    oComboMultiSelectProperties.EntidadPrimaria.mi_IdOrigenDeDatosTabla = oComboMultiSelectBE.OrigenDatos.IdOrigenDatos;
                    oComboMultiSelectProperties.EntidadPrimaria.msz_NombreTabla = oComboMultiSelectBE.OrigenDatos.OrigenDatos;
                    oComboMultiSelectProperties.Destino = new DestinoDeDatosEntity();
                    // The entity's DestinoDatos is stored as the destination configuration, and
                    // CastComboPropertiesToComboMultiSelectBE copies it out again.
                    oComboMultiSelectProperties.Destino.ConfigDestinoDeDatos = oComboMultiSelectBE.DestinoDatos;
                    oComboMultiSelectProperties.ComentarioConfig = new ComentarioEntity();
                    oComboMultiSelectProperties.ComentarioConfig.Comentario = oComboMultiSelectBE.Comentario;
                    oComboMultiSelectProperties.ConfiguracionLista = oComboMultiSelectBE.ConfiguracionLista;
                    oComboMultiSelectProperties.Requerido = oComboMultiSelectBE.Requerido;
                    oComboMultiSelectProperties.SoloLectura = oComboMultiSelectBE.SoloLectura;
                    oComboMultiSelectProperties.Validaciones = oComboMultiSelectBE.ValidacionControl;
                    oComboMultiSelectProperties.VisibilidadCondicionada = oComboMultiSelectBE.VisibilidadCondicionada;
                    oComboMultiSelectProperties.Ordenamiento = oComboMultiSelectBE.Ordenamiento;
                    oControlItem = new FormularioItem(oComboMultiSelectBE.Descripcion, DiseñarFormulario_TipoControl.ListaDesplegableMultiSeleccion, oComboMultiSelectProperties);
                    break;
                case TipoControl.CheckBox:
                    CheckBoxProperties oCheckboxProperties = new CheckBoxProperties();
                    CheckBox oCheckBoxBE = pControl as CheckBox;
                    oCheckboxProperties.Descripcion = oCheckBoxBE.Descripcion;
                    oCheckboxProperties.KEY = ((oCheckBoxBE.Key == Guid.Empty) ? Guid.NewGuid() : oCheckBoxBE.Key);
                    oCheckboxProperties.AtributoCampo = new AtributoBE();
                    oCheckboxProperties.AtributoCampo.mi_IdAtributo = new int?(oCheckBoxBE.OrigenDatos.IdAtributoCampo);
                    oCheckboxProperties.AtributoCampo.msz_Nombre = oCheckBoxBE.OrigenDatos.AtributoCampo;
                    oCheckboxProperties.AtributoCampo.msz_TipoDeDato = oCheckBoxBE.OrigenDatos.TipoDato;
                    oCheckboxProperties.AtributoCampo.mi_IdOrigenDeDatosTabla = oCheckBoxBE.OrigenDatos.IdOrigenDatos;
                    oCheckboxProperties.OrigenDatos = new OrigenDeDatosTablaBE();
                    oCheckboxProperties.OrigenDatos.mi_IdOrigenDeDatosTabla = oCheckBoxBE.OrigenDatos.IdOrigenDatos;
                    oCheckboxProperties.OrigenDatos.msz_NombreTabla = oCheckBoxBE.OrigenDatos.OrigenDatos;
                    oCheckboxProperties.ComentarioConfig = new ComentarioEntity();
                    oCheckboxProperties.ComentarioConfig.Comentario = oCheckBoxBE.Comentario;
                    oCheckboxProperties.Requerido = oCheckBoxBE.Requerido;
                    oCheckboxProperties.SoloLectura = oCheckBoxBE.SoloLectura;
                    oCheckboxProperties.VisibilidadCondicionada = oCheckBoxBE.VisibilidadCondicionada;
                    oControlItem = new FormularioItem(oCheckBoxBE.Descripcion, DiseñarFormulario_TipoControl.CheckBox, oCheckboxProperties);
                    break;
            }
            return oControlItem;
        }

        #endregion

        /// <summary>
        /// Creates a new ProyectoBE on each call from IdProyecto and NombreProyecto. The id may be
        /// null when no project was set.
        /// </summary>
        private ProyectoBE SetProyecto()
        {
            return new ProyectoBE()
            {
                mi_IdProyecto = IdProyecto,
                msz_Nombre = NombreProyecto
            };
        }

        #region Event Handlers

        /// <summary>
        /// A null list is ignored and no event is raised. Otherwise the placeholder is inserted
        /// into the received collection itself before it is published.
        /// </summary>
        void _model_GetFormulariosByIdProcesoCompleted(object sender, RoutedPropertyChangedEventArgs<ObservableCollection<FormularioBE>> e)
        {
            if (e.NewValue != null)
            {

                // Example: three forms from the server give four entries, with the placeholder
                // first and its mi_IdFormulario null. Selecting it makes the definition load do
                // nothing and makes GuardarForm create a new form.
                e.NewValue.Insert(0, new FormularioBE() { msz_Nombre = StringLibraryHelper.GetString("vwDiseñarFormularioView|ComboSeleccionar") });
                Formularios = e.NewValue;
                if (GetFormulariosCompleted != null)
                {
                    GetFormulariosCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
                }
            }  
        }


        /// <summary>
        /// The loaded form is appended, not swapped in. Conversions read only Items[0], so it
        /// becomes the form being saved only when NodoRoot was empty beforehand. The event is
        /// raised even when nothing was loaded.
        /// </summary>
        void _model_GetFormDefinitionCompleted(object sender, RoutedPropertyChangedEventArgs<FormularioDef> e)
        {
            if (e.NewValue != null)
            {
                NodoRoot.Items.Add(CastFormDefinitionBEtoFormularioItem(e.NewValue));
            }
            if (FormularioDefinitionInitializedCompleted != null)
            {
                FormularioDefinitionInitializedCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        /// <summary>
        /// The save result is not inspected or stored. Listeners only learn that the call finished.
        /// </summary>
        void _model_SaveFormularioCompleted(object sender, RoutedPropertyChangedEventArgs<FormularioBE> e)
        {
            if (SaveFormularioCompleted != null)
            {
                SaveFormularioCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        /// <summary>
        /// Deploy and the event change only when bytes came back. IsBusy is cleared either way.
        /// </summary>
        void OnDownloadDeployCompleted(object sender, RoutedPropertyChangedEventArgs<byte[]> e)
        {
            if (e.NewValue != null)
            {
                Deploy = e.NewValue;
                DownloadDeployCompleted(this, new RoutedEventArgs());
            }
            IsBusy = false;
        }

        /// <summary>
        /// Forwards the cancel completion and clears the flag set by ActivityCancel.
        /// </summary>
        void _model_FormularioModelCanceled(object sender, ActivityCancelCompletedEventArgs e)
        {
            if (ActivityCancelCompleted != null)
            {
                ActivityCancelCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
            IsBusy = false;
        }

        /// <summary>
        /// Forwards only a non-null URL, with null as the old value.
        /// </summary>
        void _model_GetUrlPReviweFormCompleted(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            if (e.NewValue != null && GetUrlPReviweFormCompleted != null)
            {
                GetUrlPReviweFormCompleted(this, new RoutedPropertyChangedEventArgs<string>(null, e.NewValue));
            }
        }

        #endregion

        #region Notify Property Changed

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name. The setters pass literal strings, so
        /// renaming a property means updating its string too.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        /// <summary>
        /// Uses a new SingleServiceClient on each call and filters projects by msz_Estado
        /// "Finalizado". The result goes to oClient_GetAllProyectos.
        /// </summary>
        public void CargarProyectosFinalizados()
        {
            SingleServiceClient _wcTicket = new SingleServiceClient(true);
            GetProyectoByParamRequest oRequestTicket = new GetProyectoByParamRequest();
            _wcTicket.GetProyectoByParamCompleted += new EventHandler<GetProyectoByParamCompletedEventArgs>(oClient_GetAllProyectos);
            oRequestTicket.Proyecto = new ProyectoBE();
            oRequestTicket.Proyecto.msz_Estado = "Finalizado";
            _wcTicket.GetProyectoByParamAsync(oRequestTicket);
        }

        /// <summary>
        /// On success with a non-null list, raises GetAllProyectosCompleted. A cancelled call or an
        /// empty result raises nothing. In both of those cases IsBusy is cleared.
        /// </summary>
        void oClient_GetAllProyectos(object sender, GetProyectoByParamCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (!e.Cancelled && e.Result != null && e.Result.Proyectos != null)
                {
                    GetAllProyectosCompleted(null, new RoutedPropertyChangedEventArgs<ObservableCollection<ProyectoBE>>(null, e.Result.Proyectos));
                }
            }
            else
            {
                // On a service error, the flag is cleared before throwing, because the throw skips
                // the reset below. The original error travels as the inner exception.
                IsBusy = false;
                throw new Exception("Se produjo un error al obtener los proyectos", e.Error);
            }
            IsBusy = false;
        }
    }
}
