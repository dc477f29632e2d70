using System;
using System.Data;
using JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;

namespace Jalrevik.ProfAddProps
{
    /// <summary>
    /// Extended properties (groups of items, each with a value) of a profile or of a user: the
    /// catalogue kept by Tools/AddProps (100) with the values set for one profile or one user.
    /// </summary>
    public class Engine
    {
        /// <summary>
        /// The groups and their items with the profile's values; an item the profile holds no value
        /// for shows its default, or is left out when pbOnlyAssigned is set.
        /// </summary>
        public ExtPropCollection GetAllPropsByProf(string pszProfId, bool pbOnlyAssigned)
        {
            return Fill(new DataService().USR_PF_AddPropsGetAllByProf(pszProfId.Trim()), pbOnlyAssigned);
        }

        /// <summary>The same for a user.</summary>
        public ExtPropCollection GetAllPropsByUser(string pszUsrId, bool pbOnlyAssigned)
        {
            return Fill(new DataService().USR_US_AddPropsGetAllByUsr(pszUsrId.Trim()), pbOnlyAssigned);
        }

        /// <summary>Stores the value of every item of every group given for the profile.</summary>
        public void AddPropsSetByProf(string pszProfId, ExtPropCollection poExtProps)
        {
            DataService oDS = new DataService();
            foreach (ExtProp oGroup in poExtProps)
                foreach (Item oItem in oGroup.ItemCollection)
                    oDS.USR_PF_AddPropsSet(pszProfId.Trim(), oGroup.GrpId, oItem.ItemId, oItem.ItemValue);
        }

        /// <summary>Stores the value of every item of every group given for the user.</summary>
        public void AddPropsSetByUser(string pszUsrId, ExtPropCollection poExtProps)
        {
            DataService oDS = new DataService();
            foreach (ExtProp oGroup in poExtProps)
                foreach (Item oItem in oGroup.ItemCollection)
                    oDS.USR_US_AddPropsSet(pszUsrId.Trim(), oGroup.GrpId, oItem.ItemId, oItem.ItemValue);
        }

        /// <summary>
        /// Rows (GrpId, GrpDescription, ItemId, ItemDescription, ItemDefault, ItemValue; ItemValue
        /// null where none is set) ordered by group, folded into one ExtProp a group.
        /// </summary>
        internal static ExtPropCollection Fill(DataTable pdtRows, bool pbOnlyAssigned)
        {
            ExtPropCollection colProps = new ExtPropCollection();
            ExtProp oGroup = null;

            foreach (DataRow oRow in pdtRows.Rows)
            {
                string szGrpId = oRow["GrpId"].ToString().Trim();
                if (oGroup == null || oGroup.GrpId != szGrpId)
                {
                    oGroup = new ExtProp();
                    oGroup.GrpId = szGrpId;
                    oGroup.GrpDescription = oRow["GrpDescription"].ToString().Trim();
                    colProps.Add(oGroup);
                }

                if (oRow["ItemId"] == DBNull.Value)
                    continue;

                bool bAssigned = oRow["ItemValue"] != DBNull.Value;
                if (pbOnlyAssigned && !bAssigned)
                    continue;

                Item oItem = new Item();
                oItem.ItemId = oRow["ItemId"].ToString().Trim();
                oItem.ItemDescription = oRow["ItemDescription"].ToString().Trim();
                oItem.ItemValue = (bAssigned ? oRow["ItemValue"] : oRow["ItemDefault"]).ToString().Trim();
                oGroup.ItemCollection.Add(oItem);
            }

            if (pbOnlyAssigned)
                for (int i = colProps.Count - 1; i >= 0; i--)
                    if (colProps[i].ItemCollection.Count == 0)
                        colProps.RemoveAt(i);

            return colProps;
        }
    }
}
