/*
 * Serves sensor, deep view and analysis job data as plain strings or small XmlDocuments.
 * GetPathAnalyze and AnlCubeLastUpdateGet derive an Excel cube path from the repository path and
 * the job id. The sensor methods read a sensor's last value through GetPathSensor, which fills id
 * placeholders in the extended value; SensorValueGetOneNode turns that into a Sensor element, and
 * SensorOrgProfGetAllNode gathers one such element per sensor of a profile. DpvActiveValueGet does
 * the same for a deep view, and the private ItemMenuItemsAdd builds menu entities from profile XML
 * as its namesake in CatalogBC does.
 */
using System;

using System.Collections.Generic;



using System.IO;

using System.Xml;



namespace BusinessLogic.Analyze

{
    /// <summary>
    /// Business component over the job data access layer; it declares no fields, and each method
    /// creates its own JobDAC.
    /// </summary>
    public class JobBC: BusinessLogic.Common.BaseBL

    {


        /// <summary>

        ///     Return the Path where write the cube

        /// </summary>

        /// <param name="pstrOrgId">Organization Id</param>

        /// <param name="pstrUoId">Organization Unit Id</param>

        /// <param name="pstrPrfId">Profile Id</param>

        /// <param name="pstrUsrId">User Id</param>

        /// <param name="pJobId">Job Id</param>

        /// <param name="pstrLanguageId">Language Id</param>

        /// <returns>

        ///     Path of excel cube

        /// </returns>

        public string GetPathAnalyze(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, int pJobId, string pstrLanguageId)

        {

            ResourceAccess.Analyze.JobDAC objDAC;

            objDAC = new ResourceAccess.Analyze.JobDAC();

            // The job must exist as an ANALYZE job for the organization, unit and profile;
            // otherwise the empty string comes back instead of a path, so callers must test for it
            // before opening a file.
            if (!objDAC.JobExistsByOrgProfile(pstrOrgId, pstrUoId, pstrPrfId, "ANALYZE", pJobId))

                return string.Empty;



            // Path.Combine joins the repository root, a folder named after the job id and the
            // fixed workbook name: root R and job 42 give R\42\JalrevikExcelCube.xlsx on Windows.
            // Whether the file exists is not checked.
            return Path.Combine(objDAC.GetRepositoryPath(), pJobId.ToString(), "JalrevikExcelCube.xlsx");

        }



        /// <summary>

        ///     Get the values for sensor for the Job

        /// </summary>

        /// <param name="pstrOrgId">Organization Id</param>

        /// <param name="pstrUoId">Organization Unit Id</param>

        /// <param name="pstrPrfId">Profile Id</param>

        /// <param name="pstrUsrId">User Id</param>

        /// <param name="pJobId">Job Id</param>

        /// <param name="pstrLanguageId">Language Id</param>

        /// <returns>

        ///     Object with parameteres of the sensor

        /// </returns>

        /// <summary>
        /// The sensor's last value as the sensor and job inbox parts read it: Sensor/Properties (SsrId, SsrDescription,
        /// SsrState, SsrValue, SsrValueExt for the organization, unit and profile, SsrValueDate).
        /// </summary>
        public XmlDocument SensorValueGetOneNode(string pstrOrgId, string pstrUoId, string pstrPrfId, object pvSsrId, string pstrLanguageId)
        {
            // Convert.ToInt32 turns a null id into 0 and throws on non-numeric text.
            int iSsrId = Convert.ToInt32(pvSsrId);
            // The user id is passed as empty, so a [USRID] placeholder in SsrValueExt becomes
            // empty text; the sensor must already have a last value, since GetPathSensor uses it
            // without a null check.
            ResourceAccess.Analyze.JobDAC.SsrValues objSsrValues = GetPathSensor(pstrOrgId, pstrUoId, pstrPrfId, string.Empty, iSsrId, pstrLanguageId);
            XmlDocument oDom = new XmlDocument();
            XmlNode oProperties = oDom.AppendChild(oDom.CreateElement("Sensor")).AppendChild(oDom.CreateElement("Properties"));
            oProperties.AppendChild(oDom.CreateElement("SsrId")).InnerText = iSsrId.ToString();
            // The description comes from a second JobDAC, looked up by the sensor id through the
            // generic job description call.
            oProperties.AppendChild(oDom.CreateElement("SsrDescription")).InnerText = new ResourceAccess.Analyze.JobDAC().JobGetDescription(iSsrId);
            oProperties.AppendChild(oDom.CreateElement("SsrState")).InnerText = objSsrValues.SsrState.ToString();
            // The invariant culture keeps a dot as decimal separator, e.g. 12.5, whatever the
            // server culture.
            oProperties.AppendChild(oDom.CreateElement("SsrValue")).InnerText = objSsrValues.SsrValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            oProperties.AppendChild(oDom.CreateElement("SsrValueExt")).InnerText = objSsrValues.SsrValueExt;
            // The s format writes the date as yyyy-MM-ddTHH:mm:ss, sortable and independent of
            // culture.
            oProperties.AppendChild(oDom.CreateElement("SsrValueDate")).InnerText = objSsrValues.SsrDate.ToString("s");
            return oDom;
        }

        /// <summary>
        /// The sensors of the profile's sensor catalogs (of every profile the user holds with pbGetFromAllProfiles), each as
        /// SensorValueGetOneNode gives it, with its Values (average, maximum, minimum and their dates, count) when pbValuesAdd
        /// (the master page's sensor marquee); a sensor with no value yet is left out.
        /// </summary>
        public XmlDocument SensorOrgProfGetAllNode(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, bool pbValuesAdd, bool pbGetFromAllProfiles, string pstrLanguageId)
        {
            ResourceAccess.Analyze.JobDAC oDAC = new ResourceAccess.Analyze.JobDAC();
            XmlDocument oDom = new XmlDocument();
            XmlNode oSensors = oDom.AppendChild(oDom.CreateElement("Sensors"));
            // JobsGetAll supplies the sensor ids of the profile, or of every profile the user
            // holds when pbGetFromAllProfiles is true.
            foreach (int iSsrId in oDAC.JobsGetAll(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId, "SENSOR", pbGetFromAllProfiles))
            {
                // The last value is read here to skip sensors that have none before
                // SensorValueGetOneNode is called, which reads it again, so Properties and Values
                // come from two separate reads.
                ResourceAccess.Analyze.JobDAC.SsrValues objSsrValues = oDAC.SensorGetLastValue(iSsrId);
                if (objSsrValues == null)
                    continue;
                // ImportNode copies the Sensor element from the single-sensor document into this
                // one, since a node from another document cannot be appended directly.
                XmlNode oSensor = oSensors.AppendChild(oDom.ImportNode(SensorValueGetOneNode(pstrOrgId, pstrUoId, pstrPrfId, iSsrId, pstrLanguageId).DocumentElement, true));
                if (pbValuesAdd)
                {
                    // Values sits beside Properties in the same Sensor element and uses the first
                    // read; numbers use invariant culture and dates the s format, as in
                    // Properties.
                    XmlNode oValues = oSensor.AppendChild(oDom.CreateElement("Values"));
                    oValues.AppendChild(oDom.CreateElement("SsrValueAvg")).InnerText = objSsrValues.SsrValueAverage.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    oValues.AppendChild(oDom.CreateElement("SsrValueMax")).InnerText = objSsrValues.SsrValueMax.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    oValues.AppendChild(oDom.CreateElement("SsrValueMaxDate")).InnerText = objSsrValues.SsrValueMaxDate.ToString("s");
                    oValues.AppendChild(oDom.CreateElement("SsrValueMin")).InnerText = objSsrValues.SsrValueMin.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    oValues.AppendChild(oDom.CreateElement("SsrValueMinDate")).InnerText = objSsrValues.SsrValueMinDate.ToString("s");
                    oValues.AppendChild(oDom.CreateElement("SsrCount")).InnerText = objSsrValues.SsrCount.ToString();
                }
            }
            return oDom;
        }

        /// <summary>
        /// The analysis job's description (an analysis job's id is its AnlId).
        /// </summary>
        public string AnlDescriptionGet(object pvAnlId, string pstrLanguageId)
        {
            // Convert.ToInt32 turns a null id into 0; the description comes from the same lookup
            // used for sensors and deep views.
            return new ResourceAccess.Analyze.JobDAC().JobGetDescription(Convert.ToInt32(pvAnlId));
        }

        /// <summary>
        /// When the analysis job's cube (RbtAnlEjec writes CubesPath/AnlId/JalrevikExcelCube.xlsx) was last written;
        /// empty before its first build.
        /// </summary>
        public string AnlCubeLastUpdateGet(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, object pvAnlId)
        {
            // Builds the same path as GetPathAnalyze, without its profile check; Convert.ToString
            // turns a null id into an empty string, which Path.Combine skips.
            string strPath = Path.Combine(new ResourceAccess.Analyze.JobDAC().GetRepositoryPath(), Convert.ToString(pvAnlId), "JalrevikExcelCube.xlsx");
            // The local write time is formatted with the current culture's default pattern, unlike
            // the s format of sensor dates; a missing file gives the empty string.
            return File.Exists(strPath) ? File.GetLastWriteTime(strPath).ToString() : string.Empty;
        }

        /// <summary>
        /// The deep view's active value as the job inbox part reads it: DeepView/Properties (DpvId, Description, State,
        /// DpvDate, SubType, DpvLogId).
        /// </summary>
        public XmlDocument DpvActiveValueGet(object pvDpvId, string pstrLanguageId)
        {
            int iDpvId = Convert.ToInt32(pvDpvId);
            ResourceAccess.Analyze.JobDAC oDAC = new ResourceAccess.Analyze.JobDAC();
            // The active value is used without a null check, so the deep view must have one.
            ResourceAccess.Analyze.JobDAC.DpvValues objDpvValues = oDAC.DpvGetActiveValue(iDpvId);
            XmlDocument oDom = new XmlDocument();
            XmlNode oProperties = oDom.AppendChild(oDom.CreateElement("DeepView")).AppendChild(oDom.CreateElement("Properties"));
            oProperties.AppendChild(oDom.CreateElement("DpvId")).InnerText = iDpvId.ToString();
            oProperties.AppendChild(oDom.CreateElement("Description")).InnerText = oDAC.JobGetDescription(iDpvId);
            oProperties.AppendChild(oDom.CreateElement("State")).InnerText = objDpvValues.DpvState.ToString();
            // DpvDate uses the current culture's default format, not the s format used for sensor
            // dates.
            oProperties.AppendChild(oDom.CreateElement("DpvDate")).InnerText = objDpvValues.DpvDate.ToString();
            oProperties.AppendChild(oDom.CreateElement("SubType")).InnerText = objDpvValues.DpvSubType;
            oProperties.AppendChild(oDom.CreateElement("DpvLogId")).InnerText = objDpvValues.DpvLogId.ToString();
            return oDom;
        }

        /// <summary>
        /// Reads the sensor's last value and replaces the placeholders in SsrValueExt with the
        /// caller's ids, changing the returned object itself. Each placeholder is matched
        /// case-sensitively and replaced everywhere it occurs; a null id removes it. Example:
        /// [ORGID]/[PRFID] with organization 7 and profile 3 becomes 7/3.
        /// </summary>
        public ResourceAccess.Analyze.JobDAC.SsrValues GetPathSensor(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, int pJobId, string pstrLanguageId)

        {

            ResourceAccess.Analyze.JobDAC oDAC;

            ResourceAccess.Analyze.JobDAC.SsrValues objSsrValues;

            string strSsrValueExt;



            oDAC = new ResourceAccess.Analyze.JobDAC();

            // A null result or a null SsrValueExt makes the first Replace throw, so callers need a
            // sensor that has a value.
            objSsrValues = oDAC.SensorGetLastValue(pJobId);

            strSsrValueExt = objSsrValues.SsrValueExt;

            

            strSsrValueExt = strSsrValueExt.Replace("[ORGID]", pstrOrgId);

            strSsrValueExt = strSsrValueExt.Replace("[UOID]", pstrUoId);

            strSsrValueExt = strSsrValueExt.Replace("[PRFID]", pstrPrfId);

            strSsrValueExt = strSsrValueExt.Replace("[USRID]", pstrUsrId);

            

            objSsrValues.SsrValueExt = strSsrValueExt;

            return objSsrValues;

        }



        /// <summary>

        ///     Recursive function to get only the specific menuitems for the language

        /// </summary>

        /// <param name="fromMenuItems">Node with the menus</param>

        /// <param name="pstrLanguageId">Language ID</param>

        /// <returns>

        ///     Object with menus for specific language

        /// </returns>

        private static List<BusinessEntities.Analyze.TreeView.MenuItem> ItemMenuItemsAdd(XmlNode fromMenuItems, string pstrLanguageId)

        {

            // Builds the same menu entities as CatalogBC.ItemMenuItemsAdd, in document order and
            // recursing into nested MenuItems; each child must have Type, Key and
            // Description/Languages elements, or dereferencing the missing one throws.
            List<BusinessEntities.Analyze.TreeView.MenuItem> objMenuItems;

            BusinessEntities.Analyze.TreeView.MenuItem objMenuItemParent;

            string strMenuItem;



            objMenuItems = new List<BusinessEntities.Analyze.TreeView.MenuItem>();

            // This placeholder is never in the returned list; it only collects the jobs and
            // children of a leading node whose Type is neither MenuItem nor MenuJob.
            objMenuItemParent = new BusinessEntities.Analyze.TreeView.MenuItem();



            if (fromMenuItems != null)

            {

                foreach (XmlNode nodeMenuItem in fromMenuItems.ChildNodes)

                {

                    #region Menu Item

                    // Any other Type creates no entry, and that node's jobs and children go to the
                    // entry created last.
                    if (nodeMenuItem.SelectSingleNode("Type").InnerText == "MenuItem")

                    {

                        // The Languages element is passed as serialized XML text and the
                        // description for pstrLanguageId is picked from it.
                        strMenuItem = ResourceAccess.Analyze.CatalogoDAC.LanguageGetOne(nodeMenuItem.SelectSingleNode("Description/Languages").OuterXml, pstrLanguageId);

                        objMenuItemParent = new BusinessEntities.Analyze.TreeView.MenuItem

                        {

                            Description = strMenuItem,

                            MenuType = BusinessEntities.Analyze.TreeView.MenuTypes.MenuItem,

                            Key = nodeMenuItem.SelectSingleNode("Key").InnerText

                        };



                        objMenuItems.Add(objMenuItemParent);

                    }

                    #endregion



                    #region Menu Job

                    else if (nodeMenuItem.SelectSingleNode("Type").InnerText == "MenuJob")

                    {

                        strMenuItem = ResourceAccess.Analyze.CatalogoDAC.LanguageGetOne(nodeMenuItem.SelectSingleNode("Description/Languages").OuterXml, pstrLanguageId);

                        objMenuItemParent = new BusinessEntities.Analyze.TreeView.MenuItem

                        {

                            Description = strMenuItem,

                            MenuType = BusinessEntities.Analyze.TreeView.MenuTypes.MenuJob,

                            Key = nodeMenuItem.SelectSingleNode("Key").InnerText

                        };

                        objMenuItems.Add(objMenuItemParent);

                    }

                    #endregion



                    #region Jobs

                    // A missing or empty JobsCatalog leaves the entry's job list untouched;
                    // otherwise a new list replaces any earlier one.
                    if (nodeMenuItem.SelectSingleNode("JobsCatalog") != null &&

                        nodeMenuItem.SelectSingleNode("JobsCatalog").ChildNodes.Count > 0)

                    {

                        objMenuItemParent.JobsCatalog = new List<BusinessEntities.Analyze.TreeView.JobCatalog>();

                        foreach (XmlNode objNodeJob in nodeMenuItem.SelectSingleNode("JobsCatalog").ChildNodes)

                        {

                            string strJobDescription;

                            BusinessEntities.Analyze.TreeView.JobCatalog objJobCatalog;



                            strJobDescription = ResourceAccess.Analyze.CatalogoDAC.LanguageGetOne(objNodeJob.SelectSingleNode("Description/Languages").OuterXml, pstrLanguageId);

                            // int.Parse requires integer text in both JobId and JobCatalogId of
                            // every Job, or it throws.
                            objJobCatalog = new BusinessEntities.Analyze.TreeView.JobCatalog

                            {

                                JobId = int.Parse(objNodeJob.SelectSingleNode("JobId").InnerText),

                                Description = strJobDescription,

                                JobCatalogId = int.Parse(objNodeJob.SelectSingleNode("JobCatalogId").InnerText)

                            };



                            objMenuItemParent.JobsCatalog.Add(objJobCatalog);

                        }

                    }

                    #endregion



                    if (nodeMenuItem.SelectSingleNode("MenuItems") != null)

                    {

                        // One recursion level per menu depth; a node without MenuItems gets no
                        // list assigned here.
                        objMenuItemParent.MenuItems = ItemMenuItemsAdd(nodeMenuItem.SelectSingleNode("MenuItems"), pstrLanguageId);

                    }

                }

            }



            // Only entries of this level are returned; deeper ones hang from their parents.
            return objMenuItems;

        }

    }

}
