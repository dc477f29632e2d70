/*
 * Provides the operational-unit operations used by callers on top of DataService, creating a new
 * DataService for each call. Add and update fill the default XML definition with the id and
 * description, then store its serialized text. Reads load the returned reader into a DataTable and
 * then return the table, parse a count from its first cell, or, for a single unit, turn a
 * DataSet's XML into an OperationalUnits object. Filtered reads build a LIKE condition string from
 * the non-empty inputs, with quotes doubled. Every method except GetStateOrgsIsAssigned logs
 * failures to the message queue before rethrowing.
 */
using System;
using System.Xml;
using System.Data;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;

namespace Jalrevik.UoInterface
{
	public class Engine
	{
		/// <summary>
		/// Stores a unit with the active flag set. If a row exists whose state reads false, the
		/// unit is reactivated by update; otherwise it is inserted. An id that is present and
		/// active falls to the insert, where DataService turns the key violation into its
		/// duplicate-id message, and the bare throw in the catch keeps that message for the caller.
		/// </summary>
		public void UoAdd(string pUoId, string pUoDescription)
		{
			DataService ds = null;
			XmlNode UoDefinition = null;
			

			try
			{
				#region Properties Block
				//Get the default configuration file
				UoDefinition =(new Jalrevik.UsrSettings.OperationalUnitsConfig().DefaultDefinitionGet());
				
				//Set properties
				if (UoDefinition.SelectSingleNode("/Properties/UoId").FirstChild != null && UoDefinition.SelectSingleNode("/Properties/UoId").FirstChild.NodeType == XmlNodeType.CDATA)
					UoDefinition.SelectSingleNode("/Properties/UoId").FirstChild.InnerText = pUoId;
				else
					UoDefinition.SelectSingleNode("/Properties/UoId").InnerText = pUoId;
						
				// When an element's first child is a CDATA section, the value is written inside it
				// and the section is kept; otherwise setting InnerText replaces all of the
				// element's children with one text node. If an element is missing,
				// SelectSingleNode returns null and the member access throws.
				if (UoDefinition.SelectSingleNode("/Properties/UoDescription").FirstChild != null && UoDefinition.SelectSingleNode("/Properties/UoDescription").FirstChild.NodeType == XmlNodeType.CDATA)
					UoDefinition.SelectSingleNode("/Properties/UoDescription").FirstChild.InnerText = pUoDescription;
				else
					UoDefinition.SelectSingleNode("/Properties/UoDescription").InnerText = pUoDescription;
				
				#endregion

				// Serialized only after both values are set, so the stored text carries the new id
				// and description.
				string StrUoDefinition = UoDefinition.OuterXml;
				ds = new DataService();

				//get the uo state
				DataTable dt = new DataTable();
				// The state reader is loaded completely before either write runs, and its result
				// alone picks the branch.
				dt.Load(ds.USER_UO_GetState(pUoId));
				// Parses the first column of the first row with bool.Parse, which accepts "True"
				// or "False" in any case; a DBNull cell becomes an empty string and throws.
				// Example: a row holding false takes the update branch, while no rows or a row
				// holding true take the insert branch.
				if (dt.Rows.Count >0 && !bool.Parse(dt.Rows[0].ItemArray.GetValue(0).ToString()))
				{
					ds.USER_UO_Update(
						pUoId,
						pUoDescription,
						StrUoDefinition,
						true);
				}
				else
				{
					ds.USER_UO_Add(
						pUoId,
						pUoDescription,
						StrUoDefinition,
						true);
				}
			}
			catch (Exception Error)
			{
				///////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw;
			}
			finally
			{
				ds = null;
				UoDefinition = null;
				// Forces a full garbage collection after every call, whether it succeeded or
				// failed.
				GC.Collect();
			}
		}

		/// <summary>
		/// Builds the definition the same way as UoAdd, but always updates and always sets the unit
		/// active, without checking its state. Unlike UoAdd, it wraps errors in a new exception
		/// after logging, so the earlier message survives only as text inside the new one.
		/// </summary>
		public void UoUpdate(string pUoId, string pUoDescription)
		{
			System.Xml.XmlNode UoDefinition = null;

			try
			{
				#region Properties Block
				//Get the default configuration file
				UoDefinition =(new Jalrevik.UsrSettings.OperationalUnitsConfig().DefaultDefinitionGet());
				
				//Set properties
				if (UoDefinition.SelectSingleNode("/Properties/UoId").FirstChild != null && UoDefinition.SelectSingleNode("/Properties/UoId").FirstChild.NodeType == XmlNodeType.CDATA)
					UoDefinition.SelectSingleNode("/Properties/UoId").FirstChild.InnerText = pUoId;
				else
					UoDefinition.SelectSingleNode("/Properties/UoId").InnerText = pUoId;
						
				if (UoDefinition.SelectSingleNode("/Properties/UoDescription").FirstChild != null && UoDefinition.SelectSingleNode("/Properties/UoDescription").FirstChild.NodeType == XmlNodeType.CDATA)
					UoDefinition.SelectSingleNode("/Properties/UoDescription").FirstChild.InnerText = pUoDescription;
				else
					UoDefinition.SelectSingleNode("/Properties/UoDescription").InnerText = pUoDescription;
				
				#endregion

				string strUoDefinition = UoDefinition.OuterXml;

				DataService ds = new DataService();
				ds.USER_UO_Update(
					pUoId,
					pUoDescription,
					strUoDefinition,
					true);
			}
			catch (Exception Error)
			{
				
				/////////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw new Exception("Error: problemas al intentar actualizar una Unidad Operacional. Controle que la conexión al servidor es correcta\n\rDetalle: " + Error.ToString());
			}
			finally
			{
				UoDefinition = null;
				GC.Collect();
			}
		}

		public void UoDelete(string pUoId)
		{
			try
			{
				//Delete the OU in the database
				DataService ds = new DataService();
				// Passes false as the active flag to the delete procedure; any failure is logged
				// and wrapped.
				ds.USER_UO_Delete(pUoId,false);
			}
			catch (Exception Error)
			{
				///////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw new Exception("Error: problemas al intentar eliminar una Unidad Operacional. Controle que la conexión al servidor es correcta\n\rDetalle: " + Error.ToString());
			}
			finally
			{
				GC.Collect();
			}
		}
		
		public int UoGetAllCount()
		{
			DataService ds = null;

			try 
			{
				DataTable dtSource = new DataTable();
				ds = new DataService();
				dtSource.Load(ds.USER_UO_GetAllCount());
				// Reads the count from the string form of the first cell. No rows makes Rows[0]
				// throw, and a non-integer value makes int.Parse throw; both are wrapped after
				// logging. Example: a cell holding 12 gives "12", which returns 12.
				return int.Parse(dtSource.Rows[0].ItemArray.GetValue(0).ToString());
			}
			catch (Exception Error)
			{
				///////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw new Exception("Error: problemas al intentar devolver cantidad total de Unidades Operacionales.\n\rDetalle: " + Error.ToString());
			}
			finally 
			{
				ds =null;
			}
		}

		public int UoGetAllCountByUser(string pUsrId)
		{
			DataService ds = null;

			try 
			{
				DataTable dtSource = new DataTable();
				ds = new DataService();
				dtSource.Load(ds.USER_UO_GetAllCountByUser(pUsrId));
				// Uses the same first-cell parse as UoGetAllCount, with the user id passed to the
				// procedure.
				return int.Parse(dtSource.Rows[0].ItemArray.GetValue(0).ToString());
			}
			catch (Exception Error)
			{
				///////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw new Exception("Error: problemas al intentar devolver cantidad total de Unidades Operacionales.\n\rDetalle: " + Error.ToString());
			}
			finally 
			{
				ds =null;
			}
		}

		public OperationalUnits UoGetOne(string pUoId)
		{
			string xml;
			System.IO.StringReader tr;


			try 
			{
				//Fetch the data from the database				
				DataService ds = new DataService();
				xml = ds.USR_UO_GetOne(pUoId).GetXml();

				// Renames the default DataSet root element so it matches the OperationalUnits
				// root.
				xml = xml.Replace("NewDataSet","OperationalUnits");
				// Only the row elements' tags are renamed, so data values that contain "Table" stay.
				xml = xml.Replace("<Table>","<OperationalUnit>");
				xml = xml.Replace("</Table>","</OperationalUnit>");

				// Deserialization depends on the renamed root and row tags matching the XML
				// mapping of OperationalUnits.
				System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit.OperationalUnits));
				tr = new System.IO.StringReader(xml);
				return (JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit.OperationalUnits) x.Deserialize(tr);
			}
			catch (Exception Error)
			{
				/////////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw new Exception("Error: problem to try return one Operational Unit.\n\rDetail: " + Error.ToString());
			}
			finally
			{
				tr = null;
			}
		}

		public DataTable UoGetAll()
		{
			DataService ds = null;

			try 
			{
				DataTable dtSource = new DataTable();
				ds = new DataService();
				// DataTable.Load builds the table's columns from the reader's schema, so the
				// returned columns are whatever the procedure selects.
				dtSource.Load(ds.USER_UO_GetAll());
				return dtSource;
			}
			catch (Exception Error)
			{
				///////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw new Exception("Error: problemas al intentar traer todas las unidades operacionales.\n\rDetalle: " + Error.ToString());
			}
			finally 
			{
				ds =null;
			}
		}
		
		public DataTable UoGetAllByUser(string pUsrId)
		{
			DataService ds = null;

			try 
			{
				DataTable dtSource = new DataTable();
				ds = new DataService();
				// Same as UoGetAll, with the user id as the procedure's only parameter.
				dtSource.Load(ds.USER_UO_GetAllByUser(pUsrId));
				return dtSource;
			}
			catch (Exception Error)
			{
				///////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw new Exception("Error: problemas al intentar traer todas las unidades operacionales.\n\rDetalle: " + Error.ToString());
			}
			finally 
			{
				ds =null;
			}
		}

		/// <summary>
		/// Builds a condition from whichever inputs are non-empty, joined by AND, and returns the
		/// first cell of the result parsed as an int.
		/// </summary>
		public int UoGetAllCountByWhere(string pUoId, string pUoDescription)
		{
			
			DataService ds = null;
			System.Text.StringBuilder Filter = null;

			#region Column Names
			const string UoId = "[UoId]";
			const string UoDescription = "[UoDescription]";
			#endregion

			#region Filter Block
			Filter = new System.Text.StringBuilder();

			//UoId
			if (pUoId != string.Empty) 
			{
				// Example: "ab" gives " [UoId] LIKE '%ab%' ". A null input passes the string.Empty
				// test, EscapeSqlLiteral returns null, and concatenation yields " [UoId] LIKE '%%'
				// ". Only quotes are changed, so % and _ in the input still act as LIKE wildcards.
				Filter.Append(" " + UoId + " LIKE '%" + EscapeSqlLiteral(pUoId) + "%' ");
			}

			//UoDescription
			if (pUoDescription != string.Empty) 
			{
				// AND is added only when the UoId condition was already appended, so an empty UoId
				// gives a description-only condition. Example: "ab" and "x" give " [UoId] LIKE
				// '%ab%'  AND  [UoDescription] LIKE '%x%' ".
				if (Filter.ToString() != string.Empty)
				{
					Filter.Append(" AND ");
				}
				Filter.Append(" " + UoDescription + " LIKE '%" + EscapeSqlLiteral(pUoDescription) + "%' ");
			}
			#endregion

			try 
			{
				DataTable dtSource = new DataTable();
				ds = new DataService();
				// When both inputs are empty, an empty condition string is sent.
				dtSource.Load(ds.USER_UO_GetAllCountByWhere(Filter.ToString()));
				return int.Parse(dtSource.Rows[0].ItemArray.GetValue(0).ToString());
			}
			catch(Exception Error)
			{
				///////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw new Exception("Error: problemas al intentar traer la cantidad total de todas las Unidades Operacionales filtradas.\n\rDetalle: " + Error.ToString());
			}
			finally
			{
				ds = null;
				Filter = null;
			}
		}

		public int UoGetAllCountByWhereByUser(string pUoId, string pUoDescription,string pUsrId)
		{
			
			DataService ds = null;
			System.Text.StringBuilder Filter = null;

			#region Column Names
			// Unlike the unscoped variants, these columns are qualified with the UsrUoDefinition
			// table, so the condition text names that table explicitly.
			const string UoId = "[UsrUoDefinition].[UoId]";
			const string UoDescription = "[UsrUoDefinition].[UoDescription]";
			#endregion

			#region Filter Block
			Filter = new System.Text.StringBuilder();

			//UoId
			if (pUoId != string.Empty) 
			{
				Filter.Append(" " + UoId + " LIKE '%" + EscapeSqlLiteral(pUoId) + "%' ");
			}

			//UoDescription
			if (pUoDescription != string.Empty) 
			{
				if (Filter.ToString() != string.Empty)
				{
					Filter.Append(" AND ");
				}
				Filter.Append(" " + UoDescription + " LIKE '%" + EscapeSqlLiteral(pUoDescription) + "%' ");
			}
			#endregion

			try 
			{
				DataTable dtSource = new DataTable();
				ds = new DataService();
				// The condition and the user id are sent as separate procedure parameters.
				dtSource.Load(ds.USER_UO_GetAllCountByWhereByUser(Filter.ToString(),pUsrId));
				return int.Parse(dtSource.Rows[0].ItemArray.GetValue(0).ToString());
			}
			catch(Exception Error)
			{
				///////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw new Exception("Error: problemas al intentar traer la cantidad total de todas las Unidades Operacionales filtradas.\n\rDetalle: " + Error.ToString());
			}
			finally
			{
				ds = null;
				Filter = null;
			}
		}

		/// <summary>
		/// Builds the condition the same way as UoGetAllCountByWhere, but returns every matching
		/// row as a DataTable instead of a count.
		/// </summary>
		public DataTable UoGetAllByWhere(string pUoId, string pUoDescription)
		{
			
			DataService ds = null;
			System.Text.StringBuilder Filter = null;

			#region Column Names
			const string UoId = "[UoId]";
			const string UoDescription = "[UoDescription]";
			#endregion

			#region Filter Block
			Filter = new System.Text.StringBuilder();

			//UoId
			if (pUoId != string.Empty) 
			{
				Filter.Append(" " + UoId + " LIKE '%" + EscapeSqlLiteral(pUoId) + "%' ");
			}

			//UoDescription
			if (pUoDescription != string.Empty) 
			{
				if (Filter.ToString() != string.Empty)
				{
					Filter.Append(" AND ");
				}
				Filter.Append(" " + UoDescription + " LIKE '%" + EscapeSqlLiteral(pUoDescription) + "%' ");
			}
			#endregion

			try 
			{
				DataTable dtSource = new DataTable();
				ds = new DataService();
				dtSource.Load(ds.USER_UO_GetAllByWhere(Filter.ToString()));
				return dtSource;
			}
			catch(Exception Error)
			{
				///////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw new Exception("Error: problemas al intentar traer todas las Unidades Operacionales filtradas.\n\rDetalle: " + Error.ToString());
			}
			finally
			{
				ds = null;
				Filter = null;
			}
		}

		/// <summary>
		/// Combines the qualified condition with the user id and returns the matching rows as a
		/// DataTable.
		/// </summary>
		public DataTable UoGetAllByWhereByUser(string pUoId, string pUoDescription, string pUsrId)
		{
			
			DataService ds = null;
			System.Text.StringBuilder Filter = null;

			#region Column Names
			const string UoId = "[UsrUoDefinition].[UoId]";
			const string UoDescription = "[UsrUoDefinition].[UoDescription]";
			#endregion

			#region Filter Block
			Filter = new System.Text.StringBuilder();

			//UoId
			if (pUoId != string.Empty) 
			{
				Filter.Append(" " + UoId + " LIKE '%" + EscapeSqlLiteral(pUoId) + "%' ");
			}

			//UoDescription
			if (pUoDescription != string.Empty) 
			{
				if (Filter.ToString() != string.Empty)
				{
					Filter.Append(" AND ");
				}
				Filter.Append(" " + UoDescription + " LIKE '%" + EscapeSqlLiteral(pUoDescription) + "%' ");
			}
			#endregion

			try 
			{
				DataTable dtSource = new DataTable();
				ds = new DataService();
				dtSource.Load(ds.USER_UO_GetAllByWhereByUser(Filter.ToString(),pUsrId));
				return dtSource;
			}
			catch(Exception Error)
			{
				///////////////////////// - Envio mensaje a cola
				LogEntity ole = LogEntityHelper.Fill(Error, "UserManager");
				
				//Send message to the message queue
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(ole);
				
				//Resend message
				throw new Exception("Error: problemas al intentar traer todas las Unidades Operacionales filtradas.\n\rDetalle: " + Error.ToString());
			}
			finally
			{
				ds = null;
				Filter = null;
			}
		}

		/// <summary>
		/// Returns true when the validation procedure yields at least one row, whatever that row
		/// contains. Unlike the other methods, it wraps errors without sending them to the message
		/// queue.
		/// </summary>
		public bool GetStateOrgsIsAssigned(string pUoId)
		{
			//Determina si una UO es utilizada por una Org
			try
			{
				DataTable dtResult = new DataTable();
				DataService ds = new DataService();

				dtResult.Load(ds.USR_UT_ValidateOrgsAssigned(pUoId));

				if(dtResult.Rows.Count > 0)
				{
					//returns true if there is any org asigned to the OU
					return true;
				}
				else
				{
					//returns false if there isn't any org asigned to the OU
					return false;
				}

			}
			catch (Exception Error)
			{
				throw new Exception("Error: problem when try to consult the state of a Operational Unit is assigned by Organization.\n\rDetail: " + Error.ToString());
			}
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside the surrounding quoted literal; for
		/// example, a'b becomes a''b. A null input is returned as null.
		/// </summary>
		private static string EscapeSqlLiteral(string pValue)
		{
			if (pValue == null)
				return null;
			return pValue.Replace("'", "''");
		}
	}
}
