/*
 * Builds the instance viewer of one process version from inbox data. GetInstancesViewer checks the
 * ids, converts the caller's filters once, asks the COM component for the process's inbox nodes
 * and, when historic data is requested, for a second node set; both XML documents then go to the
 * viewer translator together. The two calls share the filter object and differ only in the state
 * value and one boolean argument.
 */
using System.Data;
using System.Xml;
using System.Collections.Generic;
using Elrevio.LorneZa.Helpers.Serialization;
using BusinessLogic.Common;
using ResourceAccess.Common;
using BusinessEntities.BusinessProcess.InstanceViewer;
using BusinessLogic.BusinessProcess.XmlTranslators;
using InboxEntities = BusinessEntities.BusinessProcess.Inbox;
using BusinessLogic.BusinessProcess.Exceptions;
using BusinessLogic.Common.Exceptions;
using TreeViewEntities = BusinessEntities.BusinessProcess.TreeView;
using BusinessLogic.Common.Helpers;
using BusinessEntities.Common;

namespace BusinessLogic.BusinessProcess
{
	#region Class InstanceViewerBL
	/// <summary>
	/// Encapsula la lógica correspondiente al visor de instancias de un proceso
	/// </summary>
	public class InstancesViewerBL : BaseBL
	{
		#region Atributos
		IInterfazCOM m_oCom;
		#endregion

		#region Constructor
		/// <summary>
		/// m_oCom stays null here, so GetInstancesViewer needs the other constructor.
		/// </summary>
		public InstancesViewerBL():base()
		{
		}
		public InstancesViewerBL(string pszLanguageId, IInterfazCOM poICom): base(pszLanguageId)
		{
			this.m_oCom = poICom;
		}
		#endregion

		#region Destructores
		~InstancesViewerBL()
		{
			m_oCom = null;
		}
		#endregion

		#region Métodos

		#region GetInstancesViewer
		/// <summary>
		/// Obtiene las instancias del proceso y, si se pide, también las históricas
		/// </summary>
		/// <param name="pPngId">Identificador del proceso</param>
		/// <param name="pVersionId">Versión del proceso</param>
		/// <returns>Visor de instancias</returns>
		public InstancesViewerBE GetInstancesViewer(int pPngId, int pVersionId, bool pSearchHistoric, List<InboxEntities.InstanceFilterBE> poInstanceFilters)
		{
			//Parámetros Generales
			ValidacionesGenerales(pPngId, pVersionId);

			InstancesViewerBE oInstancesViewerBE = new InstancesViewerBE();
			oInstancesViewerBE.Inbox = new InboxsViewBE();

			// State value for the first query; it changes only when a historic query is made.
			int iFilterState = 4;
			XmlDocument objXmlDoc;
			// Starts as an empty document so the translator always receives a non-null second
			// argument, even without a historic query.
			XmlDocument objXmlDocHistory = new XmlDocument();

			// Converted once and reused by both inbox calls.
			object oFilter = XmlInboxTranslator.TranslateUsrInstancesFilter(poInstanceFilters);

            // Arguments are positional; this call differs from the historic one below only in the
            // state argument and the second-to-last flag.
            objXmlDoc = m_oCom.InvokeXmlDoc("InboxGetAllNode"
                , ""
                , ""
                , ""
                , ""
                , pPngId
                , pVersionId
                , 0
                , 0
                , this.LanguageId
                , false
                , 10
                , 1
                , false
                , oFilter
                , false
                , -2
                , 10
                , 10
                , 10
                , false
                , 0
                , iFilterState
                , false
                , false
                , false);

            if (pSearchHistoric)
            {
                // The same variable is reused, so from here iFilterState holds the historic state
                // value.
                iFilterState = 8;
                objXmlDocHistory = m_oCom.InvokeXmlDoc("InboxGetAllNode"
                    , ""
                    , ""
                    , ""
                    , ""
                    , pPngId
                    , pVersionId
                    , 0
                    , 0
                    , this.LanguageId
                    , false
                    , 10
                    , 1
                    , false
                    , oFilter
                    , false
                    , -2
                    , 10
                    , 10
                    , 10
                    , false
                    , 0
                    , iFilterState
                    , false
                    , true
                    , false);
            }

			// Current and historic nodes are combined by the translator into one inbox view.
			oInstancesViewerBE.Inbox = InstancesViewerTranslator.TranslateInstancesViewer(objXmlDoc, objXmlDocHistory);

			return oInstancesViewerBE;
		}
		#endregion

		#endregion

		#region Validaciones Privadas
		/// <summary>
		/// Validaciones Generales
		/// </summary>
		/// <param name="piPngId">Identificador del proceso</param>
		/// <param name="piVersionId">Versión del proceso</param>
		private void ValidacionesGenerales(int piPngId, int piVersionId)
		{
			// Both ids must be positive; the check runs before the filter is built or any call is
			// made.
			if (piPngId <= 0)
			{
				throw new InvalidParameterException(base.GetString("InvalidParameter_Greater_0", "PngId"));
			}
			if (piVersionId <= 0)
			{
				throw new InvalidParameterException(base.GetString("InvalidParameter_Greater_0", "VersionId"));
			}
		}
		#endregion
	}
	#endregion
}
