/*
 * Bundles the id values that a package carries, both string ids and integer ids, with a LanguageId
 * and two separate lists of XML-serializable AttributeBE id/value entries. The ints default to 0
 * and the strings and lists default to null, so a reader cannot tell an unset integer id from an
 * explicit 0.
 */
using System.Collections.Generic;

namespace BusinessEntities.BusinessProcess.Function
{
    public class PackageBE
    {
        public int PkgId
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }

        public string OrgId
        {
            get;
            set;
        }

        public string UoId
        {
            get;
            set;
        }

        public string PrfId
        {
            get;
            set;
        }

        public string UsrId
        {
            get;
            set;
        }

        public int PngId
        {
            get;
            set;
        }

        public int VersionId
        {
            get;
            set;
        }

        public int SubProId
        {
            get;
            set;
        }

        public int ActId
        {
            get;
            set;
        }

        public int InsId
        {
            get;
            set;
        }

        public int PngInsId
        {
            get;
            set;
        }

        public int FncId
        {
            get;
            set;
        }

        public int TrxId
        {
            get;
            set;
        }

        public string LanguageId
        {
            get;
            set;
        }

        /// <summary>
        /// Both attribute lists use the same AttributeBE type; the list an entry sits in is the
        /// only thing that tells the two kinds apart.
        /// </summary>
        public List<AttributeBE> JalrevikAttributes
        {
            get;
            set;
        }

        public List<AttributeBE> DataRiverAttributes
        {
            get;
            set;
        }
    }
}
