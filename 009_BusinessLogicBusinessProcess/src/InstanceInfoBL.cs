/*
 * Builds the view of one process instance by combining five COM-style components held as fields:
 * instance data, engine metadata, trace, inbox and user login. GetInstanceInfo reads the
 * instance's rows from the live component or, when asked, from the historic service, filters them
 * by activity, and for each kept row gathers attributes, the process description, user-dependent
 * properties, data-source attributes and the activity with its assigned profiles. Rows are read by
 * column position: column 1 feeds the process id, column 4 the version, column 3 the activity, and
 * column 2 is passed through to the properties translator. InstanceLockUnLock forwards a lock or
 * unlock to the instance component. Both public methods need the constructor that sets the
 * components.
 */
using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;
using System.Reflection;
using Elrevio.LorneZa.Helpers.Serialization;

using BusinessLogic.Common;
using ResourceAccess.Common;
using BusinessEntities.BusinessProcess.InstanceInfo;
using BusinessLogic.BusinessProcess.XmlTranslators;

using InstanceViewerEntities = BusinessEntities.BusinessProcess.InstanceViewer;
using InboxEntities = BusinessEntities.BusinessProcess.Inbox;
using BusinessLogic.BusinessProcess.Exceptions;
using BusinessLogic.Common.Exceptions;
using TreeViewEntities = BusinessEntities.BusinessProcess.TreeView;
using BusinessLogic.Common.Helpers;
using BusinessEntities.Common;

namespace BusinessLogic.BusinessProcess
{
	#region Class InstanceInfo
	/**
	\brief Clase que contiene operaciones sobre Procesos.
	*/
	public class InstanceInfoBL : BaseBL
	{
		#region Atributos
		IInterfazCOM m_oComInstances;
		IInterfazCOM m_oComEngine;
		IInterfazCOM m_oComTrace;
		IInterfazCOM m_oComInbox;
		IInterfazCOM m_oComUsrLogin;
		#endregion

        #region Constructores
        /// <summary>
        /// Leaves every component field null, so GetInstanceInfo and InstanceLockUnLock fail on
        /// such an object when the first component is used.
        /// </summary>
        public InstanceInfoBL() : base()
        {

        }

        public InstanceInfoBL(string pszLanguageId
                              , IInterfazCOM poIComInstances
                              , IInterfazCOM poIComEngine
                              , IInterfazCOM poIComTrace
                              , IInterfazCOM poIComFunctions
                              , IInterfazCOM poIComUsrLogin
							  , IInterfazCOM poComInbox
                              ): base(pszLanguageId)
		{
			this.m_oComInstances = poIComInstances;
			this.m_oComEngine = poIComEngine;
			this.m_oComTrace = poIComTrace;
			this.m_oComUsrLogin = poIComUsrLogin;
			this.m_oComInbox = poComInbox;
		}
		#endregion

		#region Destructor
		~InstanceInfoBL()
		{
			m_oComInstances = null;
			m_oComTrace = null;
			m_oComEngine = null;
			m_oComUsrLogin = null;
			m_oComInbox = null;
		}
		#endregion

        #region GetInstanceInfo

        /// <summary>
        /// Obtiene el representante Venn para la instancia.
        /// </summary>
        /// <param name="piInsId">Identificador de la instancia</param>
        /// <param name="pszProfile">Prefil</param>
        /// <param name="pszUsrId">Usuario</param>
        /// <param name="pbHistorico">Indica si se realiza la consulta en tablas históricas.</param>
        /// <param name="piActId">Identificador de la actividad</param>
        /// <returns>Representante Venn de la instancia</returns>
        public InstancesBE GetInstanceInfo(int piInsId
															 , string pszProfile
															 , string pszUsrId
															 , bool pbHistorico
															 , int? piActId)
		{
			
			// The list starts empty so callers get an empty collection, not null, when no row
			// survives the filter.
			InstancesBE oInstances = new InstancesBE();
			oInstances.Instance = new List<InstanceBE>();

			// Reflects only the most recently processed row; see the check before the return.
			bool blnTieneInfo = true;
			bool blnPegarAFinalizados = true;

			//Validaciones Parametros
			ValidacionesGenerales(piInsId);
			
			DataTable dtInstanceProps = this.m_oComInstances.InvokeDataTable("InstanceGetOneByInsId", piInsId);
			// Ties the clear-at-end rule to the historic flag: historic results are never cleared.
			blnPegarAFinalizados = pbHistorico;
			
			// In historic mode the live rows fetched just above are replaced by rows translated
			// from the historic service.
			if (pbHistorico)
				dtInstanceProps = InstanceInfoTranslator.TranslateInstancePropertiesHistoric(ResourceAccess.BusinessProcess.ServiceDAC.BPI_EN_InstanceGetOneByInsId(piInsId));

			if (dtInstanceProps.Rows.Count > 0)
			{
				foreach (DataRow drInstanceProps in dtInstanceProps.Rows)
				{
					DataTable dtAtributes;
					InstanceBE oInstance = new InstanceBE();
					string strDescription = string.Empty;
					XmlDocument oXmlDocProps = new XmlDocument();
					// Cleared when piActId is non-null, non-zero and differs from the row's column
					// 3. Example: piActId 5 skips a row whose activity is 7; piActId null or 0
					// keeps every row.
					bool blnAgregarActividad = true;

					//Filtrado de Actividad
					if (piActId != null && (piActId != int.Parse(drInstanceProps.ItemArray[3].ToString()) && piActId != 0)) blnAgregarActividad = false;

					if (blnAgregarActividad)
					{
						//Atributos
						if (pbHistorico)
							dtAtributes = InstanceInfoTranslator.TranslateInstanceAtributesHistoric(ResourceAccess.BusinessProcess.ServiceDAC.BPI_EN_InstanceGetAttributes(piInsId));
						else
							dtAtributes = this.m_oComInstances.InvokeDataTable("InstanceGetAttributes", piInsId);

						oInstance.Atributes = new AtributesBE();
						oInstance.Atributes = InstanceInfoTranslator.TranslateInstanceAtributes(dtAtributes);

						//Descripcion
						strDescription = SerializationHelper.Serialize(m_oComEngine.InvokeObject("BusinessProcessGetDescription"
															, int.Parse(drInstanceProps.ItemArray[1].ToString())
															, int.Parse(drInstanceProps.ItemArray[4].ToString())
															, this.LanguageId
															, Missing.Value));

						// The description arrives as serialized XML; everything before the first
						// <string> element is dropped and the tags are stripped below. Example: a
						// value ending in <string>Pay invoices</string> yields Pay invoices; with
						// no <string> element the description becomes empty.
						int iPos = strDescription.IndexOf("<string>");
						if (iPos > -1)
						{
							strDescription = strDescription.Substring(iPos);
						}
						else
						{
							strDescription = string.Empty;
						}

						oInstance.BusinessProcessData = new TreeViewEntities.BusinessProcessBE();
						TreeViewEntities.BusinessProcessBE oBusinessProcessData = new TreeViewEntities.BusinessProcessBE();
						oBusinessProcessData.MenuItems = new List<TreeViewEntities.MenuItemBE>();
						oBusinessProcessData.PngId = int.Parse(drInstanceProps.ItemArray[1].ToString());
						oBusinessProcessData.VersionId = int.Parse(drInstanceProps.ItemArray[4].ToString());
						oBusinessProcessData.Description = strDescription.Replace("<string>", "").Replace("</string>", "");
						oInstance.BusinessProcessData = oBusinessProcessData;
						oBusinessProcessData = null;

						//Propiedades de la Instancia
						DataTable dtUserPrfs = this.m_oComUsrLogin.InvokeDataTable("OrgProfGetAllByUsrId", pszUsrId);
						oXmlDocProps = new XmlDocument();


						// Falls back to the row's own activity when none was requested; for any
						// kept row this equals column 3, since the filter above drops rows whose
						// column 3 differs from a non-zero request.
						int? pActId = (piActId == null || piActId == 0) ? (int?)int.Parse(drInstanceProps.ItemArray[3].ToString()) : piActId;

						oXmlDocProps = InstanceInfoTranslator.TranslateInstanceProperties(dtUserPrfs
							, pszUsrId
							, int.Parse(drInstanceProps.ItemArray[1].ToString())
							, int.Parse(drInstanceProps.ItemArray[4].ToString())
							, int.Parse(drInstanceProps.ItemArray[2].ToString())
							, pActId
							, piInsId
							, pbHistorico
							, this.m_oComInbox);

						// An empty //Instances element marks the row as lacking information; the
						// instance is still added, only without id, description, user and dates.
						if (!string.IsNullOrEmpty(oXmlDocProps.SelectSingleNode("//Instances").InnerText))
						{
							// InsId is read from the properties document, not copied from piInsId.
							oInstance.InsId = int.Parse(oXmlDocProps.SelectSingleNode("//Instances/Instance/Properties/Id").InnerText);
							oInstance.Description = oXmlDocProps.SelectSingleNode("//Instances/Instance/Properties/Description").InnerText;
							oInstance.UserInt = oXmlDocProps.SelectSingleNode("//Instances/Instance/Properties/From/UsrProperties/UsrId").InnerText;
							// DateTime.Parse uses the current culture, so the Started text must be
							// in a format that culture accepts.
							oInstance.DateInit = DateTime.Parse(oXmlDocProps.SelectSingleNode("//Instances/Instance/Properties/Started").InnerText);
							oInstance.DateDue = InstanceInfoTranslator.TransaleInstanceDue(oXmlDocProps.SelectSingleNode("//Instances/Instance/Properties/DueLog"));
							blnTieneInfo = true;
						}
						else
						{
							blnTieneInfo = false;
						}

						//DataSource
						oInstance.AtributesDSG = InstanceInfoTranslator.TranslateInstanceAtributesDSG(oXmlDocProps);

						//Actividad
						string strActDescription = this.m_oComEngine.InvokeDataTable("ActivityGetOne", drInstanceProps.ItemArray[1].ToString(), drInstanceProps.ItemArray[4].ToString(), pActId).Rows[0].ItemArray[4].ToString();
						// The activity description above is column 4 of the first row
						// ActivityGetOne returns for the process, version and pActId; an empty
						// result throws there.
						oInstance.Activity = new ActivityInstBE();
						ActivityInstBE oActivityInst = new ActivityInstBE();
						// Column 3 equals pActId for every kept row, given the filter and fallback
						// above.
						oActivityInst.Id = int.Parse(drInstanceProps.ItemArray[3].ToString());
						oActivityInst.Description = strActDescription;
						oActivityInst.Profiles = new InstProfilesBE();
						InstProfilesBE oInstProfiles = new InstProfilesBE();
						oInstProfiles.Profile = new List<InstProfileBE>();

						// Assigned profiles and users arrive as one string; the translator turns
						// it into profile entries using pszProfile.
						String sActAssignedProfileUser = this.m_oComTrace.InvokeString("ActivityAssignedProfilesUsersGet", drInstanceProps.ItemArray[1].ToString(), drInstanceProps.ItemArray[4].ToString(), pActId);
						oInstProfiles.Profile = InstanceInfoTranslator.TranslateInstProfilesActivity(sActAssignedProfileUser, pszProfile);
						oActivityInst.Profiles = oInstProfiles;
						oInstance.Activity = oActivityInst;

						// Records whether this entry was read from historic data.
						oInstance.FindInHistoric = pbHistorico;


						oInstances.Instance.Add(oInstance);
					}
					dtAtributes = null;
					oXmlDocProps = null;
					oInstance = null;
				}
			}
			dtInstanceProps = null;

			// Example: a non-historic query whose last kept row produced an empty //Instances
			// element clears every gathered instance, including earlier rows that had data;
			// historic queries keep all entries.
			if (!blnTieneInfo && !blnPegarAFinalizados)
			{
				oInstances.Instance.Clear();
			}

			return oInstances;
		}
        #endregion

        
        #region InstanceLockUnLock
        /// <summary>
		/// Bloquea o desbloquea una instancia.
		/// </summary>
		/// <param name="pbLock">Indica como se desbloquea o bloquea la instancia</param>
		/// <param name="plngInsId">Identificador de la instancia</param>
		/// <param name="pstrUsrId">Usuario de quien procesa la instancia</param>
		public void InstanceLockUnLock(bool pbLock
										, string pstrUsrLock
										, string pstrOrgId
										, string pstrUoId
										, string pstrPrfId
										, string pstrUsrId
										, long plngPngId
										, long plngVersionId
										, long plngSubProId
										, long plngActId
										, long plngInsId)
		{
			// Arguments go positionally in the order the instance component expects; Missing.Value
			// fills the trailing optional parameter of the COM call.
			this.m_oComInstances.InvokeObject("InstanceLockUnLock"
			, pbLock
			,pstrUsrLock
			,pstrOrgId
			,pstrUoId
			,pstrPrfId
			,pstrUsrId
			,plngPngId
			,plngVersionId
			,plngSubProId
			,plngActId
			,plngInsId
			,Missing.Value);
		}
		#endregion

		#region Validaciones Privadas
		/// <summary>
		/// Validaciones Generales
		/// </summary>
		/// <param name="piInsId">Identificador de la instancia</param>
		private void ValidacionesGenerales(int piInsId)
		{
			// Zero and negative ids are rejected before any component is called; the message text
			// is looked up by key through the base class.
			if (piInsId <= 0)
			{
				throw new InvalidParameterException(base.GetString("InvalidParameter_Greater_0", "InsId"));
			}
		}
		#endregion
	}
	#endregion
}
