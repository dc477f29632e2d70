/*
 * Turns a list of ExtPropBE groups into an ExtPropCollection, copying each group's id and
 * description and each of its items' id, description and value, keeping source order.
 */
using System.Collections.Generic;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;
using BusinessEntities.UsrManager.ProfAddProp;
using BusinessEntities.UsrManager.UserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;


namespace BusinessLogic.UsrManager.Translators
{
    public static class PropUsersTranslator
    {        
        #region "TranslateToExtPropCollection"
        /// <summary>
        /// funcion que crea extensiones de propiedades de tipo jalrevik a partir de extensiones de propieddaes de
        /// tipo business entities
        /// </summary>
        /// <param name="pListExtPropBE">lista de extensiones de perfil business entities </param>
        /// <returns></returns>
        public static ExtPropCollection TranslateToExtPropCollection(List<ExtPropBE> pListExtPropBE)
        {
            ExtPropCollection oExtPropCollectionJALREVIK = null; 
            oExtPropCollectionJALREVIK = new ExtPropCollection();
            
            ExtProp oExtPropJALREVIK;
            Item oItemJALREVIK;
                    
            // The list must not be null, since foreach would throw; an empty list gives an empty
            // collection.
            foreach (ExtPropBE oExtPropBE in pListExtPropBE)
            {
                oExtPropJALREVIK = new ExtProp();
                oExtPropJALREVIK.GrpDescription = oExtPropBE.GrpDescription;
                oExtPropJALREVIK.GrpId = oExtPropBE.GrpId;
                // Each group always receives a fresh ItemCollection, so a group whose source items
                // are null or empty is still added, with zero items.
                oExtPropJALREVIK.ItemCollection = new ItemCollection();

                if (oExtPropBE.ItemCollection != null && oExtPropBE.ItemCollection.Count > 0)
                {
                    foreach (ItemBE oItemBE in oExtPropBE.ItemCollection)
                    {
                        // Items are appended in source order, and duplicates are copied as they
                        // are, with no check on ItemId.
                        oItemJALREVIK = new Item();
                        oItemJALREVIK.ItemDescription = oItemBE.ItemDescription;
                        oItemJALREVIK.ItemId = oItemBE.ItemId;
                        oItemJALREVIK.ItemValue = oItemBE.ItemValue;

                        oExtPropJALREVIK.ItemCollection.Add(oItemJALREVIK);
                    }
                }

                oExtPropCollectionJALREVIK.Add(oExtPropJALREVIK);
            }

            return oExtPropCollectionJALREVIK;
        }

        #endregion "TranslateToExtPropCollection"
    }
}
