/*
 * Reads and writes single values in the user-settings file. The values are AppSettings add/key
 * entries, the ActiveDirectory and ExternalLogin settings of the Tab whose Caption is
 * ADSIImpUsers, and a key in a site's global.asa. Each accessor loads a fresh document through
 * Engine.GetUsrConfig. Each setter writes the whole document back to the path given by
 * GetUsrConfigPath, so the last save wins when two calls overlap. The getters turn lookup failures
 * into "" or false. The AD and ExternalLogin setters let exceptions reach the caller.
 */
using System; 
using System.Xml; 
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights;
namespace Jalrevik.UsrSettings
{
	public class Tools
	{  
		public XmlNode UsrTabsGetDefinition()
		{
			try 
			{
				Engine eng = new Engine();

				XmlNode nd = eng.GetNode("Tools/PropertyTabs");
				return nd;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unServicio.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
		//----------------------------------------------------------------------------------------
        /// <returns>true si lo cargó bien, false si ocurrio algún error.</returns>
		public bool UsrTabsSetWebSiteValue(System.String pszkey, System.String pszvalue)
		{

			XmlDocument		    cfgDoc = new XmlDocument();
			XmlNode             cfgBag;
			Engine				oEngine = new Engine();
			
			// GetUsrConfig runs before the try, so a failure to load reaches the caller. Only
			// failures after loading become false.
			cfgDoc = oEngine.GetUsrConfig();
			cfgBag = cfgDoc.SelectSingleNode("//AppSettings");
			try
			{
				XmlElement sNode = (XmlElement)cfgBag.SelectSingleNode("//add[@key='" + pszkey + "']");
				if ( sNode != null)
				{
					sNode.SetAttribute("value", pszvalue);
				}
				// The document is saved even when no add element matched the key, so true does not
				// show that a value changed.
				this.UsrTabsSafeWebSiteValue(cfgDoc, oEngine.GetUsrConfigPath());
                return true;
			}

			catch(Exception )
			{
                return false;
			}
			finally
			{}
		}
		//----------------------------------------------------------------------------------------
		public string UsrTabsGetWebSiteValue(System.String pszkey)
		{
			XmlDocument		    cfgDoc = new XmlDocument();
			XmlNode             cfgBag;
			Engine				oEngine = new Engine();
			
			cfgDoc	= oEngine.GetUsrConfig();
			cfgBag	= cfgDoc.SelectSingleNode("//AppSettings");
			try
			{
				string szValue = "";
				XmlElement sNode = (XmlElement)cfgBag.SelectSingleNode("//add[@key='" + pszkey + "']");
				if ( sNode != null)
				{
					// GetAttribute gives "" when the element has no value attribute, so a missing
					// key and an empty value both return "".
					szValue = sNode.GetAttribute("value");
				}
		
				return szValue.ToString();
			}

			catch(Exception)
			{
				return "";
			}
			finally
			{}
		}
		//----------------------------------------------------------------------------------------
        public string UsrTabsGetADValue(System.String pszkey)
		{
			XmlDocument		    cfgDoc = new XmlDocument();
			
			Engine				oEngine = new Engine();

			cfgDoc	= oEngine.GetUsrConfig();

            try
            {
                string szValue;

                // A key with no matching element under ActiveDirectory makes SelectSingleNode
                // return null. The InnerText call then throws and the catch returns "".
                szValue = cfgDoc.SelectSingleNode("//Tools/PropertyTabs/Tab[Caption='ADSIImpUsers']/ActiveDirectory/" + pszkey).InnerText;

                return szValue;
            }
			catch(Exception )
			{
				return "";
			}
			finally
			{}
		}
        //----------------------------------------------------------------------------------------
        public void UsrTabsSetADValue(System.String pszkey, System.String pszValue)
        {
            XmlDocument cfgDoc = new XmlDocument();

            Engine oEngine = new Engine();

            cfgDoc = oEngine.GetUsrConfig();

            try
            {
                // LastChild is used when the key node has a child, for example a text node; an
                // empty node gets its text set directly. A node that is missing throws.
                XmlNode keyNode = cfgDoc.SelectSingleNode("//Tools/PropertyTabs/Tab[Caption='ADSIImpUsers']/ActiveDirectory/" + pszkey);
                if (keyNode.LastChild != null)
                    keyNode.LastChild.InnerText = pszValue.ToString();
                else
                    keyNode.InnerText = pszValue.ToString();
                cfgDoc.Save(oEngine.GetUsrConfigPath());
            }
            catch (Exception)
            {
                throw;
            }
            finally
            { }
        }
        //----------------------------------------------------------------------------------------
        public void UsrTabsSetExternalLoginValue(System.String pszValue)
        {
            XmlDocument cfgDoc = new XmlDocument();

            Engine oEngine = new Engine();

            cfgDoc = oEngine.GetUsrConfig();

            try
            {
                // The ExternalLogin/Enabled pair is created only when ExternalLogin is missing. If
                // the ADSIImpUsers tab itself is missing, nodo is null and AppendChild throws to
                // the caller.
                if (cfgDoc.SelectSingleNode("//Tools/PropertyTabs/Tab[Caption='ADSIImpUsers']/ExternalLogin") == null)
                {
                    XmlNode nodo = cfgDoc.SelectSingleNode("//Tools/PropertyTabs/Tab[Caption='ADSIImpUsers']");
                    XmlNode nuevo = cfgDoc.CreateNode(XmlNodeType.Element, "ExternalLogin", "");
                    nuevo.AppendChild(cfgDoc.CreateNode(XmlNodeType.Element, "Enabled", ""));
                    nodo.AppendChild(nuevo);
                }
                XmlNode nodoEnabled = cfgDoc.SelectSingleNode("//Tools/PropertyTabs/Tab[Caption='ADSIImpUsers']/ExternalLogin/Enabled");
                // If ExternalLogin exists without an Enabled child, nothing is set, but the file
                // is still saved.
                if (nodoEnabled != null) nodoEnabled.InnerText = pszValue;
                cfgDoc.Save(oEngine.GetUsrConfigPath());
            }
            catch (Exception)
            {
                throw;
            }
            finally
            { }
        }
        //----------------------------------------------------------------------------------------
        public bool UsrTabsGetExternalLoginValue()
        {
            bool retVal = false;
            XmlDocument cfgDoc = new XmlDocument();
            Engine oEngine = new Engine();

            cfgDoc = oEngine.GetUsrConfig();

            XmlNode nodo = cfgDoc.SelectSingleNode("//Tools/PropertyTabs/Tab[Caption='ADSIImpUsers']/ExternalLogin/Enabled");
            if (nodo != null)
            {
                string pszValue = nodo.InnerText;
                if (!string.IsNullOrEmpty(pszValue))
                {
                    int iValue;
                    // Only a positive integer counts as enabled: "1" gives true, while "0", "-2",
                    // "true" or an empty or missing Enabled node give false. The setter stores
                    // pszValue unchanged, so callers should write an integer.
                    if (int.TryParse(pszValue, out iValue)&& (iValue > 0))
                        retVal = true;
                    else
                        retVal = false;
                }
            }
            return retVal;
        }
        //----------------------------------------------------------------------------------------
        public void UsrTabsSafeWebSiteValue(XmlDocument cfgDoc, String cfgDocPath)
        {
            XmlTextWriter cfgXtw;
            try
            {
                // The file at cfgDocPath is replaced by the indented document. A null encoding
                // makes XmlTextWriter write UTF-8.
                cfgXtw = new XmlTextWriter(cfgDocPath, null);
                cfgXtw.Formatting = Formatting.Indented;
                cfgDoc.WriteTo(cfgXtw);
                cfgXtw.Flush();
                cfgXtw.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }
		public void SaveOldGlobalAsa (string pszKey, string pszValue, string szSitePath)
		{
			string			szConfigFile;
			szConfigFile	= string.Empty;
			// A backslash is added only when szSitePath lacks one, so "C:\\site" and "C:\\site\\"
			// both lead to C:\\site\\global.asa.
			szConfigFile	= (szSitePath.EndsWith("\\")?szSitePath:szSitePath + "\\").ToString() + "global.asa" ;

			System.IO.StreamReader              sr = new System.IO.StreamReader (szConfigFile);
			string			   texto = sr.ReadToEnd(); 	// el texto a reemplazar.
			sr.Close ();
			sr = null;

			string		ax_pos_p1;
			string		ax_pos_p2;
			string		ax_long_p1;
			string      stuCadena;
            
			ax_pos_p1 = string.Empty;
            ax_pos_p2 = string.Empty;
            ax_long_p1 = string.Empty;
            stuCadena = string.Empty;

			// Positions are kept as strings, and "-1" means not found. Only the first occurrence
			// of pszKey is used.
			ax_pos_p1 = texto.ToString().IndexOf(pszKey.ToString(), 0).ToString();
			if (ax_pos_p1 != "-1")
			{
				// The search for "=" starts one character after the key start, and the search for
				// the line break starts at that "=".
				ax_pos_p2 = texto.ToString().IndexOf("=", int.Parse (ax_pos_p1.ToString()) + 1).ToString();
				if (ax_pos_p2 != "-1")
				{
					ax_long_p1 = texto.ToString().IndexOf("\n", int.Parse (ax_pos_p2.ToString())).ToString();
					if(ax_long_p1 != "-1")
					{
						// The line is rebuilt around the "=". For a key at 10, "=" at 20 and "\n"
						// at 25, characters 0–19 are kept, then "= value ' Modificado date time"
						// is inserted, then the text from 25 to the end follows. The text after
						// the apostrophe is a VBScript comment. If the key, "=" or line break is
						// missing, the file is left untouched.
						stuCadena = stuCadena + texto.ToString().Substring(0 , int.Parse(ax_pos_p2.ToString()));
						stuCadena = stuCadena + "= "+ pszValue.ToString() + " ' Modificado " + DateTime.Today.ToLongDateString() + " "+ DateTime.Today.ToLongTimeString();
						stuCadena = stuCadena + texto.ToString().Substring(int.Parse(ax_long_p1.ToString()), int.Parse(texto.Length.ToString()) - int.Parse(ax_long_p1.ToString()) );
						System.IO.Stream            stram;
						System.IO.StreamWriter      escritor;
						// FileMode.Create truncates the existing global.asa before the rebuilt
						// text is written.
						stram		= System.IO.File.Open(szConfigFile, System.IO.FileMode.Create);
						escritor	= new System.IO.StreamWriter(stram);
						escritor.Write (stuCadena.ToString());
						escritor.Close ();
						escritor	= null;
					}
				}
			}
			GC.Collect();
		}
    }
}
