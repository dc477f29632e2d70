/*
 * Maps a user DataSet to UserPropertiesBE using only the first row of the first table. An empty
 * DataSet yields an object with default properties instead of throwing.
 */
using BusinessEntities.BusinessProcess.Inbox;
using System.Data;

namespace BusinessLogic.BusinessProcess.XmlTranslators
{
    public static class XmlUserTranslator
    {
        public static UserPropertiesBE TranslateXmlUser(DataSet pdsUser)
        {
            UserPropertiesBE poUserProperties = new UserPropertiesBE();

            // Both checks are needed so that indexing the table or row cannot go out of range.
            // Once a row exists, each named column must be present, or the indexer throws.
            if (pdsUser.Tables.Count > 0 && pdsUser.Tables[0].Rows.Count > 0)
            {
                poUserProperties.UsrId = pdsUser.Tables[0].Rows[0]["UsrId"].ToString();
                poUserProperties.FirstName = pdsUser.Tables[0].Rows[0]["UsrFirstName"].ToString();
                poUserProperties.LastName = pdsUser.Tables[0].Rows[0]["UsrLastName"].ToString();
                poUserProperties.Gender = pdsUser.Tables[0].Rows[0]["UsrGender"].ToString();
                poUserProperties.Email = pdsUser.Tables[0].Rows[0]["UsrEMail"].ToString();
            }

            return poUserProperties;
        }
    }
}
