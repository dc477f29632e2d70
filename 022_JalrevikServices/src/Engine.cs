/*
 * Evaluates one KPI per instance and stores the outcome. CargarXML must run before Procesar,
 * because Procesar works only on the fields that CargarXML fills from the KPI definition XML.
 * Procesar gets a number from a stored procedure, a query or a web service, and maps it to a state
 * through the configured ranges. Inside one new transaction it then queues mail or script actions
 * and writes the value and the next schedule. When a run fails, it either counts a retry or
 * records the error and deactivates the schedule. In every case it calls back the form's Validar
 * method.
 */
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.VisualBasic;
using CommandGeneratorProxy;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using System.Timers;
using System.Transactions;
using System.Xml;
using System.Xml.Serialization;
using System.Data.SqlClient;
using JALREVIK.BPMSuite.Utils.Reflection;
using JALREVIK.BPMSuite.Utils.LogManager;

namespace Jalrevik.Services
{
	public class Engine
	{

		#region Atributos
			//Enumeración del tipo de ejecución de un KPI
			private enum Type_KPI : int {
				/// <summary>
				/// Compared with m_free_KPI_Type. Stored_Procedure_Public runs on the
				/// EService.Services connection. The private kinds use m_free_SP_CnnString, which
				/// holds the WSDL address for Web_Service_Private.
				/// </summary>
				Stored_Procedure_Public	= 0,
				Stored_Procedure_Private	= 1,
				Query_Private	= 2,
				Web_Service_Private = 3
			}

			//Enumeración del estado de un KPI
			private enum Estado 
			{
				/// <summary>
				/// These are the numbers carried by Values.Type and State.Id, and stored in the
				/// State column. Normal and Alerta act only when the state changes, while Critico
				/// repeats its mail on a minute counter.
				/// </summary>
				Normal = 0,
				Alerta = 1,
				Critico = 2
			}

			//Enumeración de los intervalos de ejecución de KPI
			private enum Intervalo_Fechas
			{
				/// <summary>
				/// Implicitly 0 to 3, set as an int through def_Interval_Type. A value outside that
				/// range matches no case in Procesar, so dtNextExecution stays default(DateTime).
				/// </summary>
				Minuto,
				Hora,
				Dia,
				Semana
			}

			/// <summary>
			/// Signature of the form's Validar callback, which Procesar invokes in its finally
			/// block.
			/// </summary>
			public delegate void MySubDelegate();

			//booleanos que definen que debe de hacer la herramienta en cada estado de un KPI
			private bool lEnviarMailNormal, lEnviarMailAlerta, lEnviarMailCritico;
			/// <summary>
			/// Set by CargarXML from each State's Mail.Selected and Script.Selected. Procesar
			/// queues a definition only when its flag is true.
			/// </summary>
			private bool lLanzarScriptNormal, lLanzarScriptAlerta, lLanzarScriptCritico;

			//Uri del porxy, en caso de que exista
			private string m_Uri;

			//ID del KPI a procesar
			private int m_KPI_Id;

			//Cadena de conexión para el servicio
			private string m_CnnString;

			//Cadena de conexión a la base de Jalrevik
			private string m_CnnStringJalrevik;

			//Text de Errores a Registrar
			private string m_Errors;

			//Referencia al Form de BAM para poder volver a lanzar la validación
			private MisaTo m_oForm;

			#region Atributos de la tabla BAM_KPI_Schedule
				private DateTime m_sch_Due;
				private bool m_sch_Active;
				/// <summary>
				/// Retry count compared with 5 in Procesar's catch blocks. IncrementarIntentos
				/// raises it only in the database, not in this field.
				/// </summary>
				private short m_sch_Tries;
				/// <summary>
				/// Minute counter for repeated critical mail. It is written back as
				/// iScheduleNextProcess, which is 0 unless the state is Critico.
				/// </summary>
				private short m_sch_ValuesProcess;
			#endregion

			#region Atributos de la tabla BAM_KPI_Definition
				private string m_def_KPIName;
				private string m_def_CnnString;
				private Intervalo_Fechas m_def_Interval_Type;
				/// <summary>
				/// Procesar overwrites this with the interval converted to minutes whenever the
				/// state is Critico, so it no longer holds the original count afterwards.
				/// </summary>
				private long m_def_Interval_Value;
				/// <summary>
				/// Raw definition XML, parsed twice by CargarXML: once by XmlSerializer and once as
				/// an XmlDocument.
				/// </summary>
				private string m_def_FreeDefinition;
			#endregion

			#region Atributos de la tabla BAM_KPI_Values
				private DateTime m_val_Date;
				/// <summary>
				/// Holds the last value read. If a reader returns no rows, the earlier value (0 at
				/// construction) is kept.
				/// </summary>
				private long m_val_Result;
				/// <summary>
				/// Keeps its prior value when no range in m_free_Values matches the result.
				/// </summary>
				private Int32 m_val_State;
				private bool m_val_Active;
			#endregion

			#region Atributos de la Definicion Libre
				private short m_free_KPI_Type; 
				private string m_free_KPI_Name;
				private string m_free_SP_Name;
				/// <summary>
				/// Microsoft.VisualBasic.Collection is 1-based, so Procesar indexes it from 1 to
				/// Count.
				/// </summary>
				private Microsoft.VisualBasic.Collection m_free_SP_Params;
				private string m_free_SP_CnnString;
				private string m_free_XMLMailNormal;
				private string m_free_XMLMailCritico;
				private string m_free_XMLMailAlerta;
				private string m_free_XMLScriptNormal;
				private string m_free_XMLScriptCritico;
				private string m_free_XMLScriptAlerta;
				/// <summary>
				/// Ordered list of Values ranges. The first range that matches decides the state.
				/// </summary>
				private Microsoft.VisualBasic.Collection m_free_Values;
				private string m_free_Due;
				private bool m_free_Active;
				private Int16 m_free_Interval_Type;
				private Int32 m_free_Interval_Value;
			#endregion

			/// <summary>
			/// Created only when the definition names a proxy server. It is used only by the
			/// web-service branch.
			/// </summary>
			private WebProxy m_oProxy;
		#endregion

		#region Propiedades
			public int KPI_Id {
				get { return m_KPI_Id; }
				set { m_KPI_Id = value; }
			}

			public string CnnString {
				get { return m_CnnString; }
				set { m_CnnString = value; }
			}

			public string CnnStringJalrevik {
				get { return m_CnnStringJalrevik; }
				set { m_CnnStringJalrevik = value; }
			}

			public string Errors {
				get { return m_Errors; }
				set { m_Errors = value; }
			}

			public MisaTo oForm {
				get { return m_oForm; }
				set { m_oForm = value; }
			}

			public DateTime sch_Due {
				get { return m_sch_Due; }
				set { m_sch_Due = value; }
			}

			public bool sch_Active {
				get { return m_sch_Active; }
				set { m_sch_Active = value; }
			}
			public Int16 sch_Tries {
				get { return m_sch_Tries; }
				set { m_sch_Tries = value; }
			}

			public Int16 sch_ValuesProcess {
				get { return m_sch_ValuesProcess; }
				set { m_sch_ValuesProcess = value; }
			}

			public string def_KPIName {
				get { return m_def_KPIName; }
				set { m_def_KPIName = value; }
			}
			public string def_CnnString {
				get { return m_def_CnnString; }
				set { m_def_CnnString = value; }
			}
			/// <summary>
			/// Casts the int straight to Intervalo_Fechas without range checks.
			/// </summary>
			public Int32 def_Interval_Type {
				get { return (int) m_def_Interval_Type; }
				set { m_def_Interval_Type = (Intervalo_Fechas) value; }
			}
			public Int64 def_Interval_Value {
				get { return m_def_Interval_Value; }
				set { m_def_Interval_Value = value; }
			}
			public string def_FreeDefinition {
				get { return m_def_FreeDefinition; }
				set { m_def_FreeDefinition = value; }
			}

			public DateTime val_Date {
				get { return m_val_Date; }
				set { m_val_Date = value; }
			}

			/// <summary>
			/// Convert.ToInt64 rounds a decimal to the nearest integer, with midpoints going to the
			/// even one: 2.5 becomes 2 and 3.5 becomes 4.
			/// </summary>
			public decimal val_Result {
				get { return m_val_Result; }
				set { m_val_Result = Convert.ToInt64(value); }
			}

			/// <summary>
			/// The checked cast throws OverflowException if the stored state is outside the Int16
			/// range.
			/// </summary>
			public Int16 val_State {
				get { return checked((Int16)m_val_State); }
				set { m_val_State = value; }
			}

			public bool val_Active {
				get { return m_val_Active; }
				set { m_val_Active = value; }
			}

			public string free_XMLMailNormal {
				get { return m_free_XMLMailNormal; }
				set { m_free_XMLMailNormal = value; }
			}

			public string free_XMLMailAlerta {
				get { return m_free_XMLMailAlerta; }
				set { m_free_XMLMailAlerta = value; }
			}

			public string free_XMLMailCritico {
				get { return m_free_XMLMailCritico; }
				set { m_free_XMLMailCritico = value; }
			}

			public string free_XMLScriptNormal {
				get { return m_free_XMLScriptNormal; }
				set { m_free_XMLScriptNormal = value; }
			}

			public string free_XMLScriptAlerta {
				get { return m_free_XMLScriptAlerta; }
				set { m_free_XMLScriptAlerta = value; }
			}

			public string free_XMLScriptCritico {
				get { return m_free_XMLScriptCritico; }
				set { m_free_XMLScriptCritico = value; }
			}

			//Atributos para XMLFreeDefinition
			public Int16 free_KPI_Type {
				get { return m_free_KPI_Type; }
				set { m_free_KPI_Type = value; }
			}
			public string free_KPI_Name {
				get { return m_free_KPI_Name; }
				set { m_free_KPI_Name = value; }
			}
			public string free_SP_Name {
				get { return m_free_SP_Name; }
				set { m_free_SP_Name = value; }
			}
			public Microsoft.VisualBasic.Collection free_SP_Params {
				get { return m_free_SP_Params; }
				set { m_free_SP_Params = value; }
			}
			public string free_SP_CnnString {
				get { return m_free_SP_CnnString; }
				set { m_free_SP_CnnString = value; }
			}
			public Microsoft.VisualBasic.Collection free_Values {
				get { return m_free_Values; }
				set { m_free_Values = value; }
			}
			public string free_Due {
				get { return m_free_Due; }
				set { m_free_Due = value; }
			}
			public bool free_Active {
				get { return m_free_Active; }
				set { m_free_Active = value; }
			}
			public Int16 free_Interval_Type {
				get { return m_free_Interval_Type; }
				set { m_free_Interval_Type = value; }
			}
			public Int32 free_Interval_Value {
				get { return m_free_Interval_Value; }
				set { m_free_Interval_Value = value; }
			}
		#endregion

		/// <summary>
		/// InicializarAtributos sets both collections to null and clears m_CnnString. The
		/// assignments and collection creation therefore have to come after it, or the collections
		/// stay null.
		/// </summary>
		public Engine()
		{
			m_val_Result = 0;

			m_free_XMLMailNormal = "";
			m_free_XMLMailCritico = "";
			m_free_XMLMailAlerta = "";
			m_free_XMLScriptNormal = "";
			m_free_XMLScriptCritico = "";
			m_free_XMLScriptAlerta = "";

			InicializarAtributos();

			m_CnnString = "";
			m_free_SP_Params = new Microsoft.VisualBasic.Collection();
			m_free_Values = new Microsoft.VisualBasic.Collection();
		}

		/// <summary>
		/// With lCadenaCorrecta false, both strings go through BuildString to remove a Provider
		/// segment. With true, they are used unchanged.
		/// </summary>
		public Engine(string CnnString, string CnnStringJalrevik, bool lCadenaCorrecta)
		{
			m_val_Result = 0;

			m_free_XMLMailNormal = "";
			m_free_XMLMailCritico = "";
			m_free_XMLMailAlerta = "";
			m_free_XMLScriptNormal = "";
			m_free_XMLScriptCritico = "";
			m_free_XMLScriptAlerta = "";

			InicializarAtributos();

			if (lCadenaCorrecta){
				m_CnnString = CnnString;
				m_CnnStringJalrevik = CnnStringJalrevik;
			}else{
				m_CnnString = BuildString(CnnString);
				m_CnnStringJalrevik = BuildString(CnnStringJalrevik);
			}

			m_free_SP_Params = new Microsoft.VisualBasic.Collection();
			m_free_Values = new Microsoft.VisualBasic.Collection();
		}

		/// <summary>
		/// Sets only the service connection string. m_CnnStringJalrevik stays empty.
		/// </summary>
		public Engine(string CnnString)
		{
			m_val_Result = 0;

			m_free_XMLMailNormal = "";
			m_free_XMLMailCritico = "";
			m_free_XMLMailAlerta = "";
			m_free_XMLScriptNormal = "";
			m_free_XMLScriptCritico = "";
			m_free_XMLScriptAlerta = "";

			InicializarAtributos();
			m_CnnString = BuildString(CnnString);
			m_free_SP_Params = new Microsoft.VisualBasic.Collection();
			m_free_Values = new Microsoft.VisualBasic.Collection();
		}

		/// <summary>
		/// Método público para procesar un KPi (además ThreadPool)
		/// </summary>
		/// <param name="stateInfo">Parámetro requerido por el ThreadPool</param>
		public void Procesar(object stateInfo)
		{

			// Binds the delegate before the try block, so m_oForm must be set first. Otherwise the
			// NullReferenceException escapes uncaught and Validar is never called.
			MySubDelegate d = m_oForm.Validar;
			Jalrevik.Utils.WebServices.DynamicProxy.DynamicWebServiceProxy wsPri;
			string[] arrParams = new string[11];
			IDataReader odr;
			DateTime dtNextExecution = default(DateTime);
            
			try {

				// One slot for each configured parameter. With no parameters the array is empty,
				// and GetUpperBound(0) returns -1.
				arrParams = new string[m_free_SP_Params.Count - 1 + 1];

				switch (m_free_KPI_Type) {
					case (int) Type_KPI.Stored_Procedure_Public:
						// Copies the collection's 1-based items into the 0-based array as strings,
						// in definition order.
						int limit = m_free_SP_Params.Count;
						for (int i = 1; i <= limit; i++) {
							arrParams[i-1] = Convert.ToString(((Params)m_free_SP_Params[i]).Value);
						}
						// An upper bound of 0 or more means at least one parameter exists.
						// Otherwise the overload without parameters is called.
						if (arrParams.GetUpperBound(0) >= 0) {
							odr = Elrevio.LorneZa.Helpers.Data.DataHelper.SPExecuteDataReader(Elrevio.LorneZa.Helpers.Data.EService.Services, m_free_SP_Name, arrParams);					
							// Every row overwrites m_val_Result, so the first column of the last
							// row wins.
							while (odr.Read()) {
								m_val_Result = Convert.ToInt64(odr[0]);
							}
						} else {
							odr = Elrevio.LorneZa.Helpers.Data.DataHelper.SPExecuteDataReader(Elrevio.LorneZa.Helpers.Data.EService.Services, m_free_SP_Name);					
							while (odr.Read()) {
								m_val_Result = Convert.ToInt64(odr[0]);
							}
						}
						break;

					case (int) Type_KPI.Stored_Procedure_Private:
						int limit1 = m_free_SP_Params.Count;
						for (int i = 1; i <= limit1; i++) {
							arrParams[i-1] = Convert.ToString(((Params)m_free_SP_Params[i]).Value);
						}
						if (arrParams.GetUpperBound(0) >= 0) {
							odr = Elrevio.LorneZa.Helpers.Data.DataHelper.SPExecuteDataReader(m_free_SP_CnnString, m_free_SP_Name, arrParams);						
							while (odr.Read()) {
								m_val_Result = Convert.ToInt64(odr[0]);
							}
						} else {
							odr = Elrevio.LorneZa.Helpers.Data.DataHelper.SPExecuteDataReader(m_free_SP_CnnString, m_free_SP_Name);						
							while (odr.Read()) {
								m_val_Result = Convert.ToInt64(odr[0]);
							}
						}
						break;

					case (int) Type_KPI.Query_Private:
						// For the query kind, m_free_SP_Name carries the query text.
						odr = Elrevio.LorneZa.Helpers.Data.DataHelper.QRYExecuteDataReader(m_free_SP_CnnString, m_free_SP_Name);
						while (odr.Read()) {
							m_val_Result = Convert.ToInt64(odr[0]);
						}
						break;

					case (int)Type_KPI.Web_Service_Private:
						if (m_oProxy != null) {
							wsPri = new Jalrevik.Utils.WebServices.DynamicProxy.DynamicWebServiceProxy(m_oProxy);
						} else {
							wsPri = new Jalrevik.Utils.WebServices.DynamicProxy.DynamicWebServiceProxy();
						}
						wsPri.EnableMessageAccess = true;
						// Clears any cached proxy for this WSDL address, so that each run builds
						// it again from the current WSDL.
						Jalrevik.Utils.WebServices.DynamicProxy.DynamicWebServiceProxy.ClearCache(m_free_SP_CnnString);
						wsPri.Wsdl = m_free_SP_CnnString; 
						wsPri.MethodName = m_free_SP_Name;
						int limit2 = m_free_SP_Params.Count;
						for (int i = 1; i <= limit2; i++) {
							wsPri.AddParameter(((Params)m_free_SP_Params[i]).Value);						
						}
						// Parameters are added in collection order. The return value must be
						// convertible to Int64, or the general catch treats the run as failed.
						m_val_Result = Convert.ToInt64(wsPri.InvokeCall());
						wsPri = null;
						break;
                    }

                    // A bound of -1 means open-ended. Examples with a result of 30: Min -1 and Max
                    // 50 matches; Min 40 and Max -1 does not; -1 and -1 matches anything.
                    foreach (var val in m_free_Values.OfType<Values>())
                    {
                        if (val.MinValue == -1 & val.MaxValue == -1)
                        {
                            m_val_State = val.Type;
                            break;
                        }
                        else if (val.MinValue == -1)
                        {
                            if (m_val_Result <= val.MaxValue)
                            {
                                m_val_State = val.Type;
                                break;
                            }
                        }
                        else if (val.MaxValue == -1)
                        {
                            if (m_val_Result >= val.MinValue)
                            {
                                m_val_State = val.Type;
                                break;
                            }
                        }
                        else if ((m_val_Result >= val.MinValue & m_val_Result <= val.MaxValue))
                        {
                            m_val_State = val.Type;
                            break;
                        }
                    }


                    // The next run is the due time plus the interval, or now if that time has
                    // already passed. Example: due 10:00 with 15 minutes gives 10:15, but at 10:20
                    // it gives 10:20.
                    switch (m_def_Interval_Type) {
					case Intervalo_Fechas.Minuto:
						 var _dtmp = DateAndTime.DateAdd(DateInterval.Minute, m_def_Interval_Value, m_sch_Due);
						if (DateTime.Compare(_dtmp, DateTime.Now) < 0) {
                            dtNextExecution = DateTime.Now;
						} else {
							dtNextExecution = _dtmp;
						}
						break;
					case Intervalo_Fechas.Hora:
                        var _dtval = DateAndTime.DateAdd(DateInterval.Hour, m_def_Interval_Value, m_sch_Due);
						if (DateTime.Compare(_dtval, DateTime.Now) < 0) {
							dtNextExecution = DateTime.Now;
						} else {
							dtNextExecution = _dtval;
						}
						break;
					case Intervalo_Fechas.Dia:
						 var _dtday = DateAndTime.DateAdd(DateInterval.Day, m_def_Interval_Value, m_sch_Due);
						if (DateTime.Compare(_dtday, DateTime.Now) < 0) {
							dtNextExecution = DateTime.Now;
						} else {
							dtNextExecution = _dtday;
						}
						break;
					case Intervalo_Fechas.Semana:
						 var _dtweek = DateAndTime.DateAdd(DateInterval.WeekOfYear, m_def_Interval_Value, m_sch_Due);
						if (DateTime.Compare(_dtweek, DateTime.Now) < 0) {
							dtNextExecution = DateTime.Now;
						} else {
							dtNextExecution = _dtweek;
						}
						break;
				}
			    // RequiresNew makes the reads and the three writes commit together, apart from any
			    // ambient transaction. Without Complete they are rolled back.
			    using (TransactionScope trans = new TransactionScope(TransactionScopeOption.RequiresNew)) {
			        Notification oNot = new Notification();
			        Robot oRobot = new Robot();
			        SqlDatabase oSql = new SqlDatabase(m_CnnString);
			        IDataReader oResultState;
			        var iPrevState = -1;

			        // Reads the KPI's stored values and keeps the State of the last row. If there
			        // are no rows, iPrevState stays -1.
			        oResultState = oSql.ExecuteReader("BAM_KPI_CHART_GetAllValuesByKPI", new object[] {
					    m_KPI_Id, 1, DateTime.Now.ToString("yyyyMMdd hh:mm:ss"), DateTime.Now.ToString("yyyyMMdd hh:mm:ss")
				    });
					while (oResultState.Read()) {
                        iPrevState = Convert.ToInt32(oResultState["State"]);
					}
					oResultState.Close();
					oResultState.Dispose();

					// Zero unless the state is Critico, which resets the critical counter on any
					// non-critical run.
					short iScheduleNextProcess = 0;

					switch (m_val_State) {
						case (int) Estado.Normal:
							// Queues actions only when the state differs from the previous one and
							// a previous value exists. The first value ever stored sends nothing.
							if (!(iPrevState == m_val_State) && iPrevState != -1) {
                                if (lEnviarMailNormal) oNot.AddCommand(m_free_XMLMailNormal);
                                if (lLanzarScriptNormal) oRobot.AddCommand(m_free_XMLScriptNormal);
                            }
							break;

						case (int) Estado.Alerta:
							if (!(iPrevState == m_val_State) && iPrevState != -1) {
                                if (lEnviarMailAlerta) oNot.AddCommand(m_free_XMLMailAlerta);
                                if (lLanzarScriptAlerta) oRobot.AddCommand(m_free_XMLScriptAlerta);
                            }
							break;

						case (int) Estado.Critico:
							// Converts the interval to minutes for the counter. Example: Hora with
							// 2 gives 120, and Minuto stays as it is.
							switch (m_def_Interval_Type) {
								case Intervalo_Fechas.Hora:
									m_def_Interval_Value = (m_def_Interval_Value * 60);
									break;

								case Intervalo_Fechas.Dia:
									m_def_Interval_Value = (m_def_Interval_Value * 60 * 24);
									break;

								case Intervalo_Fechas.Semana:
									m_def_Interval_Value = (m_def_Interval_Value * 60 * 24 * 7);
									break;
							}
							// A zero counter marks the first critical run after a non-critical
							// one, so mail and script are both queued.
							if (m_sch_ValuesProcess == 0) {
                                if (lEnviarMailCritico) oNot.AddCommand(m_free_XMLMailCritico);
                                if (lLanzarScriptCritico) oRobot.AddCommand(m_free_XMLScriptCritico);
                            }
							// Counter example with a 15-minute interval and the default limit of
							// 60: 0 queues and becomes 15, then 30, 45, 60. At 60 the mail is
							// queued again and the counter is set back to 15.
							if (m_sch_ValuesProcess >= GetEmailIntervalTime()) {
                                if (lEnviarMailCritico) oNot.AddCommand(m_free_XMLMailCritico);
                                // The checked cast throws OverflowException above 32767 minutes. A
                                // Semana interval of 4 gives 40320, which the general catch then
                                // handles as a failure.
                                iScheduleNextProcess = checked((short) m_def_Interval_Value);
							} else {
								iScheduleNextProcess = checked((short) (m_sch_ValuesProcess + m_def_Interval_Value));
							}
							break;
					}

                    // Updates the existing values first, then inserts the new result and state,
                    // then stores the next execution and the counter.
                    oSql.ExecuteNonQuery("BAM_KPI_ActualizarBAM_KPI_Values", m_KPI_Id);
                    oSql.ExecuteNonQuery("BAM_KPI_InsertarBAM_KPI_Values", m_KPI_Id, m_val_Result, m_val_State);
					oSql.ExecuteNonQuery("BAM_KPI_ActualizarBAM_KPI_Schedule", m_KPI_Id, dtNextExecution, iScheduleNextProcess);

					trans.Complete();
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				//Evaluar que no sea un error de tipo Deadlock
				if (ex.Number != 1205) {
					// Error 1205 is a SQL Server deadlock. It is ignored without counting a retry,
					// so the KPI simply runs again later. Below 5 tries the run is logged and
					// counted; after that the error is recorded and the schedule is deactivated.
					if (m_sch_Tries < 5) {
						IncrementarIntentos();
                        JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, Information.Err(), "Service BAM"));
					} else {
						m_Errors = "Error: " + Convert.ToString(Information.Err().Number) + "\r\nDescripcion: " + ex.Message + "\r\nSource: " + ex.Source + "\r\nStackTrace: " + ex.StackTrace;
						RegistrarError();
					}
				}
			} catch (Exception ex) {
				// Same retry rule for all other failures, including conversion and overflow
				// errors.
				if (m_sch_Tries < 5) {
					IncrementarIntentos();
                    JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, Information.Err(), "Service BAM"));
				} else {
					m_Errors = "Error: " + Convert.ToString(Information.Err().Number) + "\r\nDescripcion: " + ex.Message + "\r\nSource: " + ex.Source + "\r\nStackTrace: " + ex.StackTrace;
					RegistrarError();
				}
			} finally {
				// Runs on success, on failure and on deadlock. An exception rethrown by
				// IncrementarIntentos or RegistrarError still reaches this line before it leaves
				// Procesar.
				d.Invoke();
			}
		}

        /// <summary>
        /// Returns the MinutesRefreshTime value from the BAM service configuration, or 60 when the
        /// node is missing or the read fails.
        /// </summary>
        private int GetEmailIntervalTime()
        {
            XmlDocument objdoc = new XmlDocument();
            int ret = 60;
            try
            {
                ComApplication objcom = new ComApplication("JalrevikServiceConfig.Engine");
                objdoc = objcom.InvokeXml("GetServiceConfig", new object[] { "BAM" });
                // int.Parse throws if the text is not an integer, which falls through to the catch
                // below.
                if (objdoc.SelectSingleNode("//Properties/MinutesRefreshTime") != null)
                    ret = int.Parse(objdoc.SelectSingleNode("//Properties/MinutesRefreshTime").InnerText);
                return ret;
            }
            catch (Exception ex)
            {
                // A failure here also deactivates the KPI schedule through RegistrarError, yet the
                // method still returns 60 and processing continues.
                m_Errors = "Error: " + Convert.ToString(Information.Err().Number) + "\r\nDescripcion: " + ex.Message + "\r\nSource: " + ex.Source + "\r\nStackTrace: " + ex.StackTrace;
                RegistrarError();
                return ret;
            }
            
        }

		/// <summary>
		/// Método público para obtener los KPIs que deben de procesarse
		/// </summary>
		/// <returns>Un SqlDataReader con los KPIs a procesar</returns>
		public SqlDataReader ObtenerKPIsAProcesar()
		{
			try {
				// The caller owns the returned reader and must close it. Every exception is
				// rethrown unchanged.
				return (SqlDataReader) Elrevio.LorneZa.Helpers.Data.DataHelper.SPExecuteDataReader(m_CnnString, "BAM_KPI_ObtenerKPIsAProcesar");
			} catch (Exception ex) {
				throw;
			}
		}

		/// <summary>
		/// Incrementa los intentos de un KPi que tuvo error procesando la información
		/// </summary>
		private void IncrementarIntentos()
		{
			try {
				// Required joins any ambient transaction. Deadlocks are swallowed and all other
				// errors are rethrown to Procesar's caller.
				using (TransactionScope trans = new TransactionScope(TransactionScopeOption.Required)) {
					Elrevio.LorneZa.Helpers.Data.DataHelper.SPExecuteNonQuery(Elrevio.LorneZa.Helpers.Data.EService.Services, "BAM_KPI_IncrementarIntentosBAMScheduler", m_KPI_Id);
                    trans.Complete();
                }
			} catch (System.Data.SqlClient.SqlException ex) {
				if (ex.Number != 1205) {
					throw;
				}
			} catch (Exception ex) {
				throw;
			}
		}

		/// <summary>
		/// Register Errors
		/// </summary>
		private void RegistrarError()
		{
			try {
				// RequiresNew commits the error row and the schedule deactivation together,
				// independent of any outer scope such as the one open in Procesar.
				using (TransactionScope trans = new TransactionScope(TransactionScopeOption.RequiresNew)) {
					Elrevio.LorneZa.Helpers.Data.DataHelper.SPExecuteNonQuery(Elrevio.LorneZa.Helpers.Data.EService.Services, "BAM_KPI_InsertarSchedulerErrors", m_KPI_Id, m_Errors);
					Elrevio.LorneZa.Helpers.Data.DataHelper.SPExecuteNonQuery(Elrevio.LorneZa.Helpers.Data.EService.Services, "BAM_KPI_Schedule_Desactivar", m_KPI_Id);
					trans.Complete();
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				if (ex.Number != 1205) {
					throw;
				}
			} catch (Exception ex) {
				throw;
			}
		}

		/// <summary>
		/// Carga el XML que define a un KPI
		/// </summary>
		public bool CargarXML()
		{
			MemoryStream moStream;

			try {
				var objWizard = new JALREVIK.BPMSuite.Common.Entities.KpiWizard.KPIWizardDef();
				var oXML = new System.Xml.Serialization.XmlSerializer(objWizard.GetType());
				// Encodes the definition as UTF-8 so that XmlSerializer can read it as
				// KPIWizardDef.
				moStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(m_def_FreeDefinition));
				JALREVIK.BPMSuite.Common.Entities.KpiWizard.State oStateTemp;

				objWizard = (JALREVIK.BPMSuite.Common.Entities.KpiWizard.KPIWizardDef) oXML.Deserialize(moStream);
				moStream.Close();
				moStream.Dispose();

				this.free_KPI_Name = objWizard.KPI_Name;
				this.free_KPI_Type = (short)objWizard.KPI_Type;
				this.free_SP_CnnString = objWizard.SP_CnnString;
				this.free_SP_Name = objWizard.SP_Name;

				// Appends to the existing collections rather than replacing them, so calling this
				// twice on one instance duplicates parameters and ranges.
				short limit = (short) (objWizard.SP_Params.Count - 1);
					for (short i = 0; i <= limit; i++) {
						Params Param = new Params();
						Param.Name = objWizard.SP_Params[i].Name;
						Param.Type = objWizard.SP_Params[i].Type;
						Param.Value = objWizard.SP_Params[i].MixedValue;
						this.free_SP_Params.Add(Param, null, null);
						Param = null;
					}

					short limit1 = (short) (objWizard.ActionPlan.Values.Count - 1);
					for (short i = 0; i <= limit1; i++) {
						Values ValueTemp = new Values();
						ValueTemp.Type = (short) objWizard.ActionPlan.Values[i].Type;
						ValueTemp.MaxValue = objWizard.ActionPlan.Values[i].Max;
						ValueTemp.MinValue = objWizard.ActionPlan.Values[i].Min;
						this.m_free_Values.Add(ValueTemp, null, null);
						ValueTemp = null;
					}

					//El proxy sólo se incluye cuando es un webservice
					if (objWizard.ProxyInfo.ProxyServer != null && objWizard.ProxyInfo.ProxyServer.Trim().Length > 0) {
						if (!objWizard.ProxyInfo.ProxyServer.ToLower().StartsWith("http://")) {
							this.m_Uri = "http://" + objWizard.ProxyInfo.ProxyServer + ":" + objWizard.ProxyInfo.ProxyPort;
						} else {
							this.m_Uri = objWizard.ProxyInfo.ProxyServer + ":" + objWizard.ProxyInfo.ProxyPort;
						}
						m_oProxy = new WebProxy(new Uri(m_Uri));
						m_oProxy.Credentials = new NetworkCredential(objWizard.ProxyInfo.ProxyUser, objWizard.ProxyInfo.ProxyPass, objWizard.ProxyInfo.ProxyDomain);

					}

				var oDoc = new XmlDocument();
				// A second parse reads the advanced-notification Mail node, which is looked up by
				// XPath rather than through the deserialized object.
				oDoc.LoadXml(m_def_FreeDefinition);

				//Cargar el correo en caso que venga definido en la sección de Notificaciones Avanzadas de la definición de un KPI
				if (oDoc.DocumentElement.SelectSingleNode("//KPIWizardDef/ActionPlan/Action/Mail") != null) {
					XmlNode oNode = oDoc.DocumentElement.SelectSingleNode("//KPIWizardDef/ActionPlan/Action/Mail");
					// A missing Selected attribute throws, and the exception is rethrown. When the
					// value is TRUE, the shared mail definition is added as two extra states, one
					// for Alerta and one for Critico.
					if ((oNode.Attributes["Selected"].InnerText.Trim().ToUpper() == "TRUE")) {
						oStateTemp = new JALREVIK.BPMSuite.Common.Entities.KpiWizard.State();
						oStateTemp.Id = (int) Estado.Alerta;
						oStateTemp.Mail.Selected = true;
						oStateTemp.Mail.Definition = oNode.SelectSingleNode("Definition").InnerXml;
						objWizard.ActionPlan.Action.Add(oStateTemp);

						oStateTemp = new JALREVIK.BPMSuite.Common.Entities.KpiWizard.State();
						oStateTemp.Id = (int) Estado.Critico;
						oStateTemp.Mail.Selected = true;
						oStateTemp.Mail.Definition = oNode.SelectSingleNode("Definition").InnerXml;
						objWizard.ActionPlan.Action.Add(oStateTemp);
					}
					oNode = null;
				}

				// Later states with the same Id overwrite the flags and definitions set by earlier
				// ones.
				foreach (JALREVIK.BPMSuite.Common.Entities.KpiWizard.State oState in objWizard.ActionPlan.Action.StateCollection) {
					switch (oState.Id) {

						case (int) Estado.Normal:
							if ((oState.Mail != null)) {
								this.lEnviarMailNormal = oState.Mail.Selected;
								if ((oState.Mail.Definition != null)) {
									this.free_XMLMailNormal = oState.Mail.Definition;
									// Removes every question mark and turns &lt; and &gt; into
									// angle brackets. Example: "&lt;Mail&gt;" becomes "<Mail>".
									this.free_XMLMailNormal = (this.free_XMLMailNormal.Replace("?", "").Replace("&lt;", "<").Replace("&gt;", ">"));
								}
							}
							if ((oState.Script != null)) {
								this.lLanzarScriptNormal = oState.Script.Selected;
								if ((oState.Script.Definition != null)) {
									this.free_XMLScriptNormal = oState.Script.Definition;
									this.free_XMLScriptNormal = (this.free_XMLScriptNormal.Replace("?", "").Replace("&lt;", "<").Replace("&gt;", ">"));
								}
							}
							break;

						case (int) Estado.Alerta:
							if ((oState.Mail != null)) {
								this.lEnviarMailAlerta = oState.Mail.Selected;
								if ((oState.Mail.Definition != null)) {
									this.free_XMLMailAlerta = oState.Mail.Definition;
									this.free_XMLMailAlerta = this.free_XMLMailAlerta.Replace("?", "").Replace("&lt;", "<").Replace("&gt;", ">");
								}
							}
							if ((oState.Script != null)) {
								this.lLanzarScriptAlerta = oState.Script.Selected;
								if ((oState.Script.Definition != null)) {
									this.free_XMLScriptAlerta = oState.Script.Definition;
									this.free_XMLScriptAlerta = this.free_XMLScriptAlerta.Replace("?", "").Replace("&lt;", "<").Replace("&gt;", ">");
								}
							} 
							break;

						case (int) Estado.Critico:
							if ((oState.Mail != null)) {
								this.lEnviarMailCritico = oState.Mail.Selected;
								if ((oState.Mail.Definition != null)) {
									this.free_XMLMailCritico = oState.Mail.Definition;
									this.free_XMLMailCritico = (this.free_XMLMailCritico.Replace("?", "").Replace("&lt;", "<").Replace("&gt;", ">"));
								}
							}
							if ((oState.Script != null)) {
								this.lLanzarScriptCritico = oState.Script.Selected;
								if ((oState.Script.Definition != null)) {
									this.free_XMLScriptCritico = oState.Script.Definition;
									this.free_XMLScriptCritico = (this.free_XMLScriptCritico.Replace("?", "").Replace("&lt;", "<").Replace("&gt;", ">"));
								}
							}
							break;
					}
				}
				objWizard = null;
			} catch (Exception ex) {
				throw;
			}			

			return false;
		}

		/// <summary>
		/// Construye la cadena de conexión
		/// </summary>
		/// <description>
		/// Este método construye la cadena de conexión
		/// </description>
		private string BuildString(string Texto)
		{
			string strCnn = string.Empty;
			if (!string.IsNullOrEmpty(Texto)) {
				// The search for "Provider" is case-sensitive. That text is removed up to and
				// including the next semicolon. Example: "Provider=X;Data Source=Y;" becomes "Data
				// Source=Y;". Without a semicolon after it, the string is returned unchanged.
				short ini = (short) Texto.IndexOf("Provider");
				short fin = (short) (ini > -1 ? Texto.IndexOf(";", ini) : -1);
				if (ini > -1 & fin > -1) {
					strCnn = Texto.Remove(ini, fin - ini + 1).ToString();
				} else {
					strCnn = Texto;
				}
			}
			return strCnn;
		}

		/// <summary>
		/// Inicializa los atributos de la clase
		/// </summary>
		private void InicializarAtributos()
		{
			// Sets both collections to null, so callers must create them again afterwards before
			// CargarXML or Procesar is used.
			this.m_KPI_Id = 0;
			this.m_CnnString = "";
			this.m_CnnStringJalrevik = "";
			this.m_Errors = "";
			this.m_oForm = null;
			this.m_sch_Due = DateTime.MinValue;
			this.m_sch_Active = false;
			this.m_sch_Tries = 0;
			this.m_sch_ValuesProcess = 0;
			this.m_def_KPIName = "";
			this.m_def_CnnString = "";
			this.m_def_Interval_Type = 0;
			this.m_def_Interval_Value = 0;
			this.m_def_FreeDefinition = "";
			this.m_val_Date = DateTime.MinValue;
			this.m_val_Result = 0;
			this.m_val_State = 0;
			this.m_val_Active = false;
			this.m_free_KPI_Type = 0;
			this.m_free_KPI_Name = "";
			this.m_free_SP_Name = "";
			this.m_free_SP_Params = null;
			this.m_free_SP_CnnString = "";
			this.m_free_XMLMailNormal = "";
			this.m_free_XMLMailCritico = "";
			this.m_free_XMLMailAlerta = "";
			this.m_free_XMLScriptNormal = "";
			this.m_free_XMLScriptCritico = "";
			this.m_free_XMLScriptAlerta = "";
			this.m_free_Values = null;
			this.m_free_Due = null;
			this.m_free_Active = false;
			this.m_free_Interval_Type = 0;
			this.m_free_Interval_Value = 0;
		}
	}
}
