/*
 * Reads a right's definition value for an item and group through a data-access IRights, rejecting
 * blank input and blank results. LanguageId forwards to BaseBL, so GetString messages use that
 * language.
 */
namespace BusinessLogic.GeneralDomain
{
    using System;
    using System.Text;
    using System.Collections.Generic;
    using System.Data;

    using BusinessLogic.Common;
    using BusinessLogic.Common.Exceptions;

    using BusinessLogic.GeneralDomain.Interfaces;

    public class Rigths : BaseBL , IRights
    {
        #region ATTRIBUTES

        /// <summary>
        /// Injected through the constructor. RightsFactory supplies RightsDAC.
        /// </summary>
        private ResourceAccess.GeneralDomain.Interfaces.IRights m_RightDAC;

        #endregion

        #region PROPERTIES

        public string LanguageId 
        {
            set { base.LanguageId = value; }
            get { return base.LanguageId; }
        }

        #endregion

        #region CONSTRUCTOR

        public Rigths(ResourceAccess.GeneralDomain.Interfaces.IRights pRightDAC)
        {
            this.m_RightDAC = pRightDAC;
        }

        #endregion

        #region METHODS

        #region GET

        public string RightDefGetOne(string pItemId, string pGroupId)
        {
            System.Data.DataSet dataSet;
            Dictionary<string, string> collection;
            string ItemDefValue = string.Empty;

            // The parameter names and values go to the inherited ValidarParametros before any data
            // access.
            collection = new Dictionary<string, string>();
            collection.Add("GroupId", pGroupId);
            collection.Add("ItemId", pItemId);

            this.ValidarParametros(collection);

            dataSet = m_RightDAC.RightDefGetOne(pItemId, pGroupId);

            // Only the first row of the first table is read, and further rows are ignored. A
            // DBNull value becomes an empty string through ToString.
            if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                ItemDefValue = dataSet.Tables[0].Rows[0]["ItemDefValue"].ToString();

            // An empty result set, a missing row or a whitespace-only value all throw
            // InvalidParameterException, so callers never receive a blank string.
            ValidarResultado(ItemDefValue);

            return ItemDefValue;
        }

        #endregion

        #region VALIDATION

        private void ValidarResultado(string pszValue)
        {
            if (pszValue == null || pszValue.Trim() == string.Empty)
            {
                throw new InvalidParameterException(this.GetString("BadParametersRightDefGetOne"));                
            }
        }

        #endregion

        #endregion
    }
}
