/*
 * Reports whether DTC transactions are available, based on the user-settings file. Availability is
 * assumed unless the file marks it off.
 */
using System;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using System.Xml;

namespace Jalrevik.UsrSettings
{
	public class Transactions
	{  
        public bool DTCDisponible
        {
            get
            {
                XmlDocument cfgDoc = new XmlDocument();
                Engine oEngine = new Engine();
                cfgDoc = oEngine.GetUsrConfig();
                try
                {
                    // The answer is false only for a DTC element under Transactions whose
                    // Disponible is exactly 'false'. 'False', another value or a missing node give
                    // true. Loading happens outside the try, so a load failure reaches the caller
                    // instead of yielding true.
                    XmlNode nodo = cfgDoc.SelectSingleNode("//Transactions/DTC[@Disponible='false']");
                    return nodo == null;
                }
                catch (Exception)
                {                    
                    return true;
                }                
            }
        }
	}
}
