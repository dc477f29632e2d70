/*
 * Converts users between the business-entity shape and the UserCollection type used by the profile
 * Engine. The forward direction copies each user's scalar fields plus nested organizations, their
 * operational units, and verticals, creating empty collections wherever the source list is null.
 * The reverse direction copies only the five scalar user fields, so organizations and verticals
 * are not carried back.
 */
using System.Collections.Generic;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;


namespace BusinessLogic.UsrManager.Translators
{
    public static class ProfUsersTranslator
    {        
        #region "TranslateToUserCollection"
        /// <summary>
        /// funcion que crea un usuario de tipo jalrevik a partir de un usuario tipo business entities
        /// </summary>
        /// <param name="pListUserBE">lista de usuarios business entities </param>
        /// <returns></returns>
        public static UserCollection TranslateToUserCollection(List<BusinessEntities.UsrManager.UserOrgUo.UserBE> pListUserBE)
        {
            UserCollection oUserCollection = null;
            
            oUserCollection = new UserCollection();
            // A null or empty list yields an empty collection, never null.
            if (pListUserBE != null && pListUserBE.Count>0)
            {
                User oUserBE = null;
                foreach (BusinessEntities.UsrManager.UserOrgUo.UserBE oUser in pListUserBE)
                {
                    oUserBE = new User();

                    oUserBE.UsrEMail = oUser.UsrEMail;
                    oUserBE.UsrFirstName = oUser.UsrFirstName;
                    oUserBE.UsrGender = oUser.UsrGender;
                    oUserBE.UsrId = oUser.UsrId;
                    oUserBE.UsrLastName = oUser.UsrLastName;

                    // The collection is created before the null check, so every translated user
                    // has a non-null OrganizationsCollection even when ListOrgBE is null.
                    oUserBE.OrganizationsCollection = new OrganizationsCollection();

                    if (oUser.ListOrgBE != null)
                    {
                        // Organizations and their units keep their source order, since each is
                        // appended as it is read.
                        foreach (BusinessEntities.UsrManager.UserOrgUo.OrgBE org in oUser.ListOrgBE) 
                        {
                            JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Organizations oOrg = new Organizations();
                            oOrg.OrgId = org.OrgId;
                            oOrg.OrgDescription = org.OrgDescription;
                            oOrg.UsrIdParent = org.UsrIdParent;

                            // Likewise, each organization gets an empty OperationalUnitsCollection
                            // when ListUnidOperBE is null.
                            oOrg.OperationalUnitsCollection = new OperationalUnitsCollection();
                            if (org.ListUnidOperBE != null)
                            {
                                foreach (BusinessEntities.UsrManager.UserOrgUo.UnidOperBE oUo in org.ListUnidOperBE)
                                {
                                    OperationalUnits oJalrevikUoBE = new OperationalUnits();
                                    oJalrevikUoBE.UoDescription = oUo.UoDescription;
                                    oJalrevikUoBE.UoId = oUo.UoId;

                                    oOrg.OperationalUnitsCollection.Add(oJalrevikUoBE);                        
                                }
                            }

                            oUserBE.OrganizationsCollection.Add(oOrg);
                        }
                    }

                    // Verticals follow the same pattern: an empty VerticalCollection stands in for
                    // a null ListVerticalBE.
                    oUserBE.VerticalCollection = new VerticalCollection();
                    if (oUser.ListVerticalBE != null)
                    {
                        foreach (BusinessEntities.UsrManager.UserOrgUo.VerticalBE vertical in oUser.ListVerticalBE)
                        {
                            JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Vertical oVert = new Vertical();
                            // The string Id becomes an int, for example "12" gives 12; a null Id
                            // throws ArgumentNullException, and a non-numeric or out-of-range one
                            // throws FormatException or OverflowException, aborting the whole
                            // translation.
                            oVert.Id = int.Parse(vertical.Id);
                            oVert.Name = vertical.Name;
                            oVert.Description = vertical.Description;
                            oVert.UserSecondaryProfile = vertical.UserSecondaryProfile;
                                
                            oUserBE.VerticalCollection.Add(oVert);
                        }
                    }

                    oUserCollection.Add(oUserBE);
                }
            }
            return oUserCollection;
        }

        #endregion "TranslateToUserCollection"

        /// <summary>
        /// Walks the collection by index and builds one UserBE per entry with email, names, gender
        /// and id; ListOrgBE and ListVerticalBE are left as the UserBE initializer leaves them. A
        /// null collection throws.
        /// </summary>
        public static List<BusinessEntities.UsrManager.UserOrgUo.UserBE> TranslateToList(UserCollection userCollection)
        {
            List<BusinessEntities.UsrManager.UserOrgUo.UserBE> userList = new List<BusinessEntities.UsrManager.UserOrgUo.UserBE>();
            for (int i = 0; userCollection.Count > i; i++)
            {
                userList.Add(new BusinessEntities.UsrManager.UserOrgUo.UserBE() {
                                UsrEMail = userCollection[i].UsrEMail,
                                UsrFirstName = userCollection[i].UsrFirstName,
                                UsrGender = userCollection[i].UsrGender,
                                UsrLastName = userCollection[i].UsrLastName,
                                UsrId = userCollection[i].UsrId
                });
            }
            return userList;
        }
    }
}
