/*
 * Lets callers read and switch the active state of services and of their methods, working through
 * the DataService stored-procedure calls. List queries turn the returned DataSet into XML, rename
 * the default root and row elements, and deserialize the text with XmlSerializer into a Services
 * or Methods collection. State queries read the IsActive column of the first returned row, and
 * setters send the bool as a short of 1 or 0. Overloads taking a JALREVIKService first turn the
 * enum into a service name through GetServiceName and then call the string overload. Each method
 * that talks to DataService sends any failure to the log queue and then throws a new Exception
 * carrying the original's full text.
 */
#region Using

using System;
using System.Data;
using System.IO;
using System.Xml.Serialization;

using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Entities = JALREVIK.BPMSuite.Services.EntityServices;
using EntitiesMethods = JALREVIK.BPMSuite.Services.EntityMethods;
using JALREVIK.BPMSuite.Utils.LogManager;
using LogEngine = JALREVIK.BPMSuite.Utils.LogManager.Engine;
using Exception = System.Exception;

#endregion //USING

namespace JALREVIK.BPMSuite.Services.ServicesControlPanelInterface
{
    //available JALREVIK services
    public enum JALREVIKService
    {
        /// <summary>
        /// GetServiceName maps Designer to the Designer Service name.
        /// </summary>
        Designer,
        /// <summary>
        /// GetServiceName maps DigitalGate to the Digital Gate Service name, and it also maps any
        /// value that names no member to that name.
        /// </summary>
        DigitalGate
    }

    /// <summary>
    /// Holds no fields that change; every member is static, so the methods keep no shared state and
    /// can be called in any order.
    /// </summary>
    public class Engine
    {
        //control panel value
        const string CONST_SERVICESCONTROLPANEL = "Services Control Panel";
        //values used to parsed the xml result
        const string CONST_NEWDATASET = "NewDataSet";
        /// <summary>
        /// Default names that DataSet.GetXml writes for the root element and for each row of an
        /// unnamed result table; the list methods swap them for the collection and item names
        /// before deserializing.
        /// </summary>
        const string CONST_TABLE = "Table";
        
        //services we have
        const string CONST_SERVICEDIGITALGATE = "Digital Gate Service";
        /// <summary>
        /// GetServiceName hands these strings to the stored procedures as the service name, so
        /// every enum overload looks services up by exactly this text.
        /// </summary>
        const string CONST_SERVICEDESIGNER = "Designer Service";
        

        #region Service actions

        #region All

        //returns all services
        public static Entities.Services GetAllServices()
        {
            XmlSerializer mySerializer = null;
            StringReader oStreamReader = null;

            try
            {
                // GetXml writes the rows under the DataSet root, NewDataSet by default, with one
                // Table element per row, and Trim drops surrounding whitespace before the text is
                // edited.
                string sEntity = DataService.GetAllServices().GetXml().Trim();

                //change this value to another one
                sEntity = sEntity.Replace(CONST_NEWDATASET, "Services").Replace(CONST_TABLE, "Service");

                // After the replacements the XML reads Services as root with one Service element
                // per row, the shape this serializer reads for Entities.Services.
                mySerializer = new XmlSerializer(typeof(Entities.Services));
                //define the reader
                oStreamReader = new StringReader(sEntity);

                return (Entities.Services)mySerializer.Deserialize(oStreamReader);
            }
            catch(Exception exc)
            {
                // The failure is logged first and then rethrown as a plain Exception whose message
                // embeds exc.ToString(), so callers get the original only as text and not as
                // InnerException.
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(exc, CONST_SERVICESCONTROLPANEL));
                throw new Exception("Error: problem to try return all services.\n\rDetail: " + exc.ToString());
            }
            finally
            {
                //cleanups
                mySerializer = null;
                oStreamReader = null;
                
            }
        }

        //returns all services by state
        //if we pass true, will returns all service actives,
        //else, if we pass false, will returns all services inactives
        internal static Entities.Services GetAllServicesByState(bool pbReturnActiveServices)
        {
            XmlSerializer mySerializer = null;
            StringReader oStreamReader = null;

            try
            {
                // Convert.ToInt16 turns true into 1 and false into 0, the short flag the stored
                // procedure receives; for example, GetAllServicesInactives passes false, so 0 is
                // sent.
                string sEntity = DataService.GetAllServicesByState(Convert.ToInt16(pbReturnActiveServices)).GetXml().Trim();

                //change this value to another one
                sEntity = sEntity.Replace(CONST_NEWDATASET, "Services").Replace(CONST_TABLE, "Service");

                mySerializer = new XmlSerializer(typeof(Entities.Services));
                //define the reader
                oStreamReader = new StringReader(sEntity);

                return (Entities.Services)mySerializer.Deserialize(oStreamReader);
            }
            catch (Exception exc)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(exc, CONST_SERVICESCONTROLPANEL));
                throw new Exception("Error: problem to try return all services actives or inactives.\n\rDetail: " + exc.ToString());
            }
            finally
            {
                //cleanups
                mySerializer = null;
                oStreamReader = null;

            }
        }

        //returns all services actives
        public static Entities.Services GetAllServicesActives()
        {
            // Passes true, so the procedure is called with 1.
            return Engine.GetAllServicesByState(true);
        }

        //returna all services inactives
        public static Entities.Services GetAllServicesInactives()
        {
            // Passes false, so the procedure is called with 0.
            return Engine.GetAllServicesByState(false);
        }
        #endregion All
        #region One service
        #region get info

        //returns state for one service
        public static bool GetServiceState(short pServiceID)
        {
            DataTable oDataTable = null;
            // Starts as true and only the check below can clear it, so an ID that returns no rows
            // reads as active.
            bool bReturn = true;

            try
            {
                oDataTable = DataService.GetStateById(pServiceID);

                // Only the first row is read; if IsActive holds DBNull the Boolean cast throws,
                // which lands in the catch and is logged and wrapped.
                if (oDataTable.Rows.Count > 0)
                    //set state
                    if (!(Boolean)oDataTable.Rows[0]["IsActive"]) bReturn = false;
            }
            catch (Exception exc)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(exc, CONST_SERVICESCONTROLPANEL));
                throw new Exception("Error: problem to try return state by one service.\n\rDetail: " + exc.ToString());
            }
            finally
            {
                oDataTable = null;
            }

            return bReturn;
        }

        /// <summary>
        /// Same rules as the ID overload, but the row is looked up by the trimmed service name.
        /// </summary>
        public static bool GetServiceState(string pServiceName)
        {
            DataTable oDataTable = null;
            bool bReturn = true;

            try
            {
                // A null name throws on Trim inside the try, so it is logged and wrapped the same
                // way as a database error.
                oDataTable = DataService.GetStateByName(pServiceName.Trim());

                if (oDataTable.Rows.Count > 0)
                    //set state
                    if (!(Boolean)oDataTable.Rows[0]["IsActive"]) bReturn = false;
            }
            catch (Exception exc)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(exc, CONST_SERVICESCONTROLPANEL));
                throw new Exception("Error: problem to try return state by one service.\n\rDetail: " + exc.ToString());
            }
            finally
            {
                oDataTable = null;
            }

            return bReturn;
        }
        #endregion get info
        #region set states

        //sets service state
        public static void SetServiceState(string pszServiceName, bool pbActivate)
        {
            try
            {
                // The name is trimmed and the bool becomes 1 or 0 before the update; a null name
                // fails on Trim inside the try and is logged.
                DataService.SetServiceState(pszServiceName.Trim(), Convert.ToInt16(pbActivate));
            }
            catch (Exception exc)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(exc, CONST_SERVICESCONTROLPANEL));
                throw new Exception("Error: problem to try update the state by one service.\n\rDetail: " + exc.ToString());
            }
        }

        /// <summary>
        /// Forwards to the string overload under a name of its own; Trim runs here, outside any
        /// try, so a null name throws NullReferenceException directly with nothing logged, and the
        /// target trims the name once more.
        /// </summary>
        public static void SetServiceStateNoOverload(string pszServiceName, bool pbActivate)
        {
            Engine.SetServiceState(pszServiceName.Trim(), pbActivate);
        }

        //sets service state using an enum value
        public static void SetServiceState(JALREVIKService peService, bool pbActivate)
        {
            //get service name (string)
            string szServiceName = Engine.GetServiceName(peService);

            // The resolved name goes through the string overload, so logging and wrapping happen
            // there.
            Engine.SetServiceState(szServiceName, pbActivate);
        }
        // Get the service name
        internal static string GetServiceName(JALREVIKService peService)
        {
            string szServiceName;

            // Only Designer gets its own name; DigitalGate and any other value, such as an integer
            // cast to the enum, fall to the default and yield the Digital Gate name.
            switch(peService)
            {
                case JALREVIKService.Designer:
                    szServiceName = Engine.CONST_SERVICEDESIGNER;
            break;

                case JALREVIKService.DigitalGate:
                default:
                    szServiceName = Engine.CONST_SERVICEDIGITALGATE;
                    break;
            }

            return szServiceName;
        }
        #endregion set states
        #endregion One service
        #endregion Service actions
        #region Methods by service actions

        #region All
        #region Get Methods
        // Get all Methods of a service
        public static EntitiesMethods.Methods GetAllMethodsByService(string pszServiceName)
        {
            XmlSerializer mySerializer = null;
            StringReader oStreamReader = null;

            try
            {   
                // The service name is passed as given, without trimming, unlike the by-state
                // query.
                DataSet oDataSet = DataService.GetAllMethodsByService(pszServiceName);

                //change this value to another one
                if (oDataSet.DataSetName == CONST_NEWDATASET) oDataSet.DataSetName = "Methods";
                // The names are changed on the DataSet and its tables before GetXml, so the XML is
                // written with Methods as root and Method for each row of a table that was named
                // Table.
                foreach (DataTable oTable in oDataSet.Tables)
                    if (oTable.TableName == CONST_TABLE) oTable.TableName = "Method";

                string sEntity = oDataSet.GetXml().Trim();

                mySerializer = new XmlSerializer(typeof(EntitiesMethods.Methods));
                //define the reader
                oStreamReader = new StringReader(sEntity);

                return (EntitiesMethods.Methods)mySerializer.Deserialize(oStreamReader);
            }
            catch (Exception exc)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(exc, CONST_SERVICESCONTROLPANEL));
                throw new Exception("Error: problem to try return all methods by one service.\n\rDetail: " + exc.ToString());
            }
            finally
            {
                //cleanups
                mySerializer = null;
                oStreamReader = null;
            }
        }

        /// <summary>
        /// Resolves the enum through GetServiceName; the result then takes the string overload's
        /// path, untrimmed.
        /// </summary>
        public static EntitiesMethods.Methods GetAllMethodsByService(JALREVIKService peServiceName)
        {
            //get service name (string)
            string szServiceName = Engine.GetServiceName(peServiceName);

            return Engine.GetAllMethodsByService(szServiceName);
        }

        /// <summary>
        /// Forwards the name unchanged to the string overload under a name of its own.
        /// </summary>
        public static EntitiesMethods.Methods GetAllMethodsByServiceNoOverload(string pszServiceName)
        {
            return Engine.GetAllMethodsByService(pszServiceName);
        }
        #endregion Get Methods
        #region Methods by state

        #region For service

        //returns all methods by state
        //if we pass true, will returns all methods actives,
        //else, if we pass false, will returns all methods inactives
        internal static EntitiesMethods.Methods GetAllMethodsByState(string pszServiceName, bool pbReturnActiveMethods)
        {
            XmlSerializer mySerializer = null;
            StringReader oStreamReader = null;

            try
            {
                // Here the service name is trimmed before the call, and the bool is sent as 1 for
                // active or 0 for inactive methods.
                DataSet oDataSet = DataService.GetAllMethodsByState(pszServiceName.Trim(), Convert.ToInt16(pbReturnActiveMethods));

                //change this value to another one
                if (oDataSet.DataSetName == CONST_NEWDATASET) oDataSet.DataSetName = "Methods";
                foreach (DataTable oTable in oDataSet.Tables)
                    if (oTable.TableName == CONST_TABLE) oTable.TableName = "Method";

                string sEntity = oDataSet.GetXml().Trim();

                mySerializer = new XmlSerializer(typeof(EntitiesMethods.Methods));
                //define the reader
                oStreamReader = new StringReader(sEntity);

                return (EntitiesMethods.Methods)mySerializer.Deserialize(oStreamReader);
            }
            catch (Exception exc)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(exc, CONST_SERVICESCONTROLPANEL));
                throw new Exception("Error: problem to try return all methods actives or inactives.\n\rDetail: " + exc.ToString());
            }
            finally
            {
                //cleanups
                mySerializer = null;
                oStreamReader = null;

            }
        }

        //returns all methods actives by service
        public static EntitiesMethods.Methods GetAllMethodsActives(string pszServiceName)
        {
            // Passes true, so the procedure is called with 1 and the active methods come back.
            return Engine.GetAllMethodsByState(pszServiceName, true);
        }

        //returns all methods actives by service
        public static EntitiesMethods.Methods GetAllMethodsActives(JALREVIKService peService)
        {
            //get service name (string)
            string szServiceName = Engine.GetServiceName(peService);

            // The resolved name goes through the string overload, which calls GetAllMethodsByState
            // with true.
            return Engine.GetAllMethodsActives(szServiceName);
        }

        //returns all methods inacives by service
        public static EntitiesMethods.Methods GetAllMethodsInactives(string pszServiceName)
        {
            // Passes false, so the procedure is called with 0.
            return Engine.GetAllMethodsByState(pszServiceName, false);
        }

        //returns all methods inactives by service
        public static EntitiesMethods.Methods GetAllMethodsInactives(JALREVIKService peService)
        {
            //get service name (string)
            string szServiceName = Engine.GetServiceName(peService);

            // The resolved name goes through the string overload, which calls GetAllMethodsByState
            // with false.
            return Engine.GetAllMethodsInactives(szServiceName);
        }
        #endregion For service

        #endregion Methods by state
        #endregion All
        #region One method by service
        #region get info

        //returns state for one method by service
        public static bool GetMethodState(string pszServiceName, string pszMethodName)
        {
            DataTable oDataTable = null;
            // As with services, this stays true unless a returned first row holds IsActive false,
            // so an unknown method reads as active.
            bool bReturn = true;

            try
            {
                // Only the service name is trimmed; the method name reaches the stored procedure
                // as given.
                oDataTable = DataService.GetMethodState(pszServiceName.Trim(), pszMethodName);

                if (oDataTable.Rows.Count > 0)
                    //set state
                    if (!(Boolean)oDataTable.Rows[0]["IsActive"]) bReturn = false;
            }
            catch (Exception exc)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(exc, CONST_SERVICESCONTROLPANEL));
                throw new Exception("Error: problem to try return state by one method by service.\n\rDetail: " + exc.ToString());
            }
            finally
            {
                oDataTable = null;
            }

            return bReturn;
        }
        #endregion get info
        #region set states

        //set state for on emethod by service
        public static void SetMethodState(string pszServiceName, string pszMethodName, bool pbActivate)
        {
            try
            {
                // Both names are trimmed here, so surrounding spaces are dropped before the
                // update; a null in either fails on Trim inside the try.
                DataService.SetMethodState(pszServiceName.Trim(), pszMethodName.Trim(), Convert.ToInt16(pbActivate));
            }
            catch (Exception exc)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(exc, CONST_SERVICESCONTROLPANEL));
                throw new Exception("Error: problem to try update the state by one method by one service.\n\rDetail: " + exc.ToString());
            }
        }

        public static void SetMethodStateNoOverload(string pszServiceName, string pszMethodName, bool pbActivate)
        {
            // Passes the names untrimmed; SetMethodState trims them inside its try, so a null name
            // here is logged and wrapped.
            Engine.SetMethodState(pszServiceName, pszMethodName, pbActivate);
        }

        //set state for one method by service using an enum value
        public static void SetMethodState(JALREVIKService peServiceName, string pszMethodName, bool pbActivate)
        {
            //get service name (string)
            string szServiceName = Engine.GetServiceName(peServiceName);

            // The enum becomes a service name first; the method name is trimmed by the string
            // overload.
            Engine.SetMethodState(szServiceName, pszMethodName, pbActivate);
        }
        #endregion set states
        #endregion One method by service
        #endregion Methods by service actions
        #region All methods by service actions

        #region All
        #region set states

        //sets all state methods by service
        public static void SetAllMethodState(string pszServiceName, bool pbActivate)
        {
            try
            {
                // Updates every method of the service in one stored-procedure call, with the bool
                // sent as 1 or 0.
                DataService.SetAllMethodState(pszServiceName.Trim(), Convert.ToInt16(pbActivate));
            }
            catch (Exception exc)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(exc, CONST_SERVICESCONTROLPANEL));
                throw new Exception("Error: problem to try update the state by all methods by one service.\n\rDetail: " + exc.ToString());
            }
        }

        //sets all states method by service using an enum value
        public static void SetAllMethodState(JALREVIKService peServiceName, bool pbActivate)
        {
            //get service name (string)
            string szServiceName = Engine.GetServiceName(peServiceName);

            // The resolved name is trimmed and sent by the string overload, where any failure is
            // logged and wrapped.
            Engine.SetAllMethodState(szServiceName, pbActivate);
        }
        #endregion set states
        #endregion All
        #endregion All methods by service actions
    }
}
