/*
 * Carries a user's account record: identifiers, names, gender, e-mail, picture bytes with content
 * type, a binary definition and two timestamps. Only the properties are data members, each reading
 * and writing a public backing field. The date setters also raise companion Specified flags, and
 * the Utc properties convert the stored local time in both directions. The constructor seeds both
 * timestamps with the current local time.
 */
using System.Runtime.Serialization;
using System;

namespace ServiceInterface.GeneralDomain.DataContracts
{
    [DataContract]
    public class User
    {

        /// <summary>
        /// These fields carry no DataMember attribute, so under DataContract only the properties
        /// below are serialized; the Specified flags never travel.
        /// </summary>
        public string __UsrId;

        public string __UsrPwd;

        public string __UsrFirstName;

        public string __UsrLastName;

        public string __UsrGender;

        public string __UsrEMail;

        public byte[] __UsrPicture;

        public string __UsrPicContentType;

        public byte[] __UsrDefinition;

        public System.DateTime __UsrDate;

        /// <summary>
        /// Only the UsrDate and UsrDateUtc setters set this to true, and nothing here resets it.
        /// </summary>
        public bool __UsrDateSpecified;

        public System.DateTime __UsrLastUpdate;

        public bool __UsrLastUpdateSpecified;



        [DataMember]
        public string UsrId
        {
            get { return __UsrId; }

            set { __UsrId = value; }

        }

        [DataMember]
        public string UsrPwd
        {
            get { return __UsrPwd; }

            set { __UsrPwd = value; }

        }

        [DataMember]
        public string UsrFirstName
        {
            get { return __UsrFirstName; }

            set { __UsrFirstName = value; }

        }

        [DataMember]
        public string UsrLastName
        {
            get { return __UsrLastName; }

            set { __UsrLastName = value; }

        }

        [DataMember]
        public string UsrGender
        {
            get { return __UsrGender; }

            set { __UsrGender = value; }

        }

        [DataMember]
        public string UsrEMail
        {
            get { return __UsrEMail; }

            set { __UsrEMail = value; }

        }

        [DataMember]
        public byte[] UsrPicture
        {
            get { return __UsrPicture; }

            set { __UsrPicture = value; }

        }

        [DataMember]
        public string UsrPicContentType
        {
            get { return __UsrPicContentType; }

            set { __UsrPicContentType = value; }

        }

        [DataMember]
        public byte[] UsrDefinition
        {
            get { return __UsrDefinition; }

            set { __UsrDefinition = value; }

        }

        [DataMember]
        public System.DateTime UsrDate
        {
            get { return __UsrDate; }

            set { __UsrDate = value; __UsrDateSpecified = true; }

        }

        /// <summary>
        /// UsrDate and UsrDateUtc are both data members writing the same field, so on
        /// deserialization whichever is read later overwrites the other.
        /// </summary>
        [DataMember]
        public System.DateTime UsrDateUtc
        {
            // ToUniversalTime treats a Local or Unspecified value as local; for example, 10:00
            // stored on a UTC+2 machine reads back as 08:00.
            get { return __UsrDate.ToUniversalTime(); }
            // ToLocalTime treats an Unspecified input as UTC, so 08:00 set here is stored as 10:00
            // on a UTC+2 machine.
            set { __UsrDate = value.ToLocalTime(); __UsrDateSpecified = true; }
        }

        [DataMember]
        public System.DateTime UsrLastUpdate
        {
            get { return __UsrLastUpdate; }

            set { __UsrLastUpdate = value; __UsrLastUpdateSpecified = true; }

        }

        [DataMember]
        public System.DateTime UsrLastUpdateUtc
        {
            // Same conversions as UsrDateUtc, applied to the last-update timestamp.
            get { return __UsrLastUpdate.ToUniversalTime(); }
            set { __UsrLastUpdate = value.ToLocalTime(); __UsrLastUpdateSpecified = true; }
        }

        /// <summary>
        /// Writing the fields directly leaves both Specified flags false even though the dates now
        /// hold a value.
        /// </summary>
        public User()
        {
            this.__UsrDate = System.DateTime.Now;
            this.__UsrLastUpdate = System.DateTime.Now;

        }
    }
}
