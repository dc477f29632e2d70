/*
 * User data as strings: id, first and last name, gender and email; InboxInstanceBE uses it for
 * From and LockedBy.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    public class UserPropertiesBE
    {
        public string UsrId
        {
            get; set;
        }
        public string FirstName
        {
            get; set;
        }
        public string LastName
        {
            get; set;
        }
        public string Gender
        {
            get; set;
        }
        public string Email
        {
            get; set;
        }

    }
}
