/*
 * Loads one activity definition for a process version. The three ids are packed as strings into a
 * parameter dictionary for the base class check. The data-access object set by the constructor
 * then returns a DataSet, and the ActDefinition bytes of its first row are decoded as text for the
 * XML activity translator. ActivityGetOne needs the parameterized constructor to have run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using BusinessEntities.BusinessProcess.ActivityInfo;
using BusinessLogic.BusinessProcess.XmlTranslators;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.BusinessProcess.Exceptions;
using ResourceAccess.BusinessProcess.Interfaces;

using JALREVIK.BPMSuite.Common.LantaNix;

namespace BusinessLogic.BusinessProcess
{
    /// <summary>
    /// Represents the Activity BL class
    /// </summary>
    public class ActivityBL : BaseBL, IActivityBL
    {
        #region Local members
        /// <summary>
        /// Data-access object queried by ActivityGetOne; only the parameterized constructor assigns
        /// it.
        /// </summary>
        private IActivity m_ActivityDAC;
        #endregion //End of Local members

        #region Constructors
        /// <summary>
        /// Default ActivityBL constructor
        /// </summary>
        public ActivityBL()
        {
        }//ActivityBL
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pActivityDAC"></param>
        public ActivityBL(IActivity pActivityDAC)
        {
            m_ActivityDAC = pActivityDAC;
        }
        #endregion //End of Constructors
        #region Public Methods
        #region ActivityGetOne
        /// <summary>
        /// Obtain the activity definition
        /// </summary>
        /// <param name="pPngId">Process Id</param>
        /// <param name="pVersion">Version Id</param>
        /// <param name="pActId">Activity Id</param>
        /// <param name="pszConnectionString">The connection string</param>
        /// <returns>The activity definition</returns>
        public ActivityBE ActivityGetOne(int pPngId, int pVersion, int pActId, string pszConnectionString)
        {
            DataSet dsoActivityDef;
            Dictionary<string, string> oParams;
            // Starts as an empty ActivityBE so the caller gets an object rather than null when no
            // table, no row or no definition bytes come back.
            ActivityBE oActDef = new ActivityBE();

            oParams = new Dictionary<string, string>();
            oParams.Add("PngId", pPngId.ToString());
            oParams.Add("VersionId", pVersion.ToString());
            oParams.Add("ActId", pActId.ToString());

            ValidarParametros(oParams);           
            
            dsoActivityDef = m_ActivityDAC.ActivityGetOne(pPngId, pVersion, pActId, pszConnectionString);

            if (dsoActivityDef.Tables.Count > 0 &&
                dsoActivityDef.Tables[0].Rows.Count > 0)
            {
                // The as cast gives null when the column holds DBNull or any non-byte-array value,
                // which the next check turns into the empty result.
                var szActDefinition = (dsoActivityDef.Tables[0].Rows[0]["ActDefinition"] as byte[]);

                if (szActDefinition != null)
                {
                    // Encoding.Unicode reads the bytes as UTF-16 little-endian, two bytes per
                    // character, so a 20-byte column yields a 10-character XML string.
                    oActDef = XmlActivityTranslator.TranslateXmlActivity(System.Text.Encoding.Unicode.GetString(szActDefinition));
                }
            }
            return oActDef;
        }//ActivityGetOne
        #endregion //ActivityGetOne
        #endregion //End of Public Methods
    }//ActivityBL
}
