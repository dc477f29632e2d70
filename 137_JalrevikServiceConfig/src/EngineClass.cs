using System;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.Win32;

namespace JalrevikServiceConfig
{
    /// <summary>
    /// The suite's service configuration: the Service node of one service (by SvcId) of the XML file
    /// whose path is in the registry value ConfigFile, the file the services read too.
    /// </summary>
    [ComVisible(true)]
    [ProgId("JalrevikServiceConfig.Engine")]
    public class EngineClass
    {
        public MSXML2.IXMLDOMNode GetServiceConfig(string pszSvcId)
        {
            object oPath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Jalrevik Technology\Suite\Services\Configuration", "ConfigFile", null);
            if (oPath == null)
                throw new Exception("No se pudo obtener la clave 'ConfigFile' desde la registry");

            XmlDocument oDoc = new XmlDocument();
            oDoc.Load(oPath.ToString());

            XmlNode oService = null;
            foreach (XmlNode oNode in oDoc.SelectNodes("JalrevikSvcConfig/Services/Service"))
            {
                XmlNode oId = oNode.SelectSingleNode("SvcId");
                if (oId != null && oId.InnerText.Trim() == pszSvcId)
                    oService = oNode;
            }

            return oService == null ? null : new MSXML2.XMLDOMNode(oService);
        }
    }
}
