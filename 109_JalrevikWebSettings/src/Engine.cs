/*
 * Reads the site settings definition. Every row of WST_EN_GetAll is loaded into a DataTable, and
 * the first row's second column is decoded from UTF-16 bytes into an XmlDocument. The method
 * returns that document's root element. Failures are sent to the log message queue and then
 * rethrown wrapped.
 */
#region Using Directives

using System;
using System.Xml;
using System.Text;
using System.Data;
using System.Security;
using System.Security.Cryptography;

using JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights;

#endregion

#region Engine

namespace Jalrevik.WebSettings
{
	/// <summary>
	/// Summary description for Engine.
	/// </summary>
	public class Engine
	{
		public XmlNode DefinitionGetOneNode()
		{
			DataService m_svcDB;
			DataTable dtDef;

			try
			{
				m_svcDB = new DataService();
				dtDef = new DataTable();

				XmlDocument xmlDef = new XmlDocument();

				// An empty result has no Rows[0], and a non-binary second column fails the byte[]
				// cast; both end in the catch.
				dtDef.Load(m_svcDB.WST_EN_GetAll());

				// Carga el XML obtenido (en la segunda columna) en el XmlDocument
				xmlDef.LoadXml(Encoding.Unicode.GetString((byte[])dtDef.Rows[0][1]));

				// Definir Object XML y devolver
				return xmlDef.DocumentElement;
			}
			catch (Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(e, "WebSettings"));
				throw new Exception ("Error: problemas al intentar obtener la definicion de las configuraciones del Sitio Web.\n\rDetalle: " + e.ToString ());
			}
			finally
			{
				m_svcDB = null;
				dtDef = null;
				// Forces a full collection on every call, success or failure.
				GC.Collect ();
			}
		}
	}
}

#endregion
