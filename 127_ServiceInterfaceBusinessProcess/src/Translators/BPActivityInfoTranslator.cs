/*
 * Builds a service-contract activity description from an activity entity, keeping only the
 * documentation for one requested language. TranslateBE copies the ids, names and process
 * properties directly. It converts every documentation entry through TranslateDocumentation and
 * keeps the first match for pszLanguageId. It then converts profiles through TranslateProfiles.
 * The entity, its BpProperties, Documentation and Profiles must all be non-null, because each is
 * dereferenced without a check.
 */
#region Using directives

using BusinessE = BusinessEntities.BusinessProcess.ActivityInfo;
using ServiceC = ServiceInterface.BusinessProcess.DataContracts.ActivityInfo;

using System.Collections.Generic;

#endregion

namespace ServiceInterface.BusinessProcess.Translators
{
    public static class BPActivityInfoTranslator
    {
        public static ServiceC.ActivityInfo TranslateBE(BusinessE.ActivityInfoBE from, string pszLanguageId)
        {
            ServiceC.ActivityInfo to = new ServiceC.ActivityInfo();

            to.BpProperties = new ServiceC.ActivityBpProperties();
            // Documentation starts as an empty Language, so when no entry matches the language the
            // caller gets an empty object rather than null.
            to.Documentation = new ServiceC.Language();
            to.Profiles = new List<ServiceC.ActivityProfile>();

            to.ActId = from.ActId;
            to.Description = from.Description;

            to.BpProperties.BpId = from.BpProperties.BpId;
            to.BpProperties.BpName = from.BpProperties.BpName;

            // The match uses string ==, which is ordinal and case-sensitive. For example, with
            // entries "es" and "en" and pszLanguageId "en", the second is kept. With duplicate ids
            // the first wins because of the break.
            foreach( ServiceC.Language docu in TranslateDocumentation( from.Documentation ) )
            {
                if( docu.LanguageId == pszLanguageId )
                {
                    to.Documentation = docu;

                    break;
                }
            }

            to.Profiles = TranslateProfiles(from.Profiles);

            return to;
        }

        /// <summary>
        /// Maps each LanguageBE to a new Language in the same order. An empty list gives an empty
        /// list.
        /// </summary>
        private static List<ServiceC.Language> TranslateDocumentation(List<BusinessE.LanguageBE> from)
        {
            List<DataContracts.ActivityInfo.Language> to = new List<ServiceC.Language>();
            ServiceC.Language documentation;
            
            foreach( BusinessE.LanguageBE bpe_documentation in from)
            {
                documentation = new ServiceC.Language();
                documentation.LanguageId = bpe_documentation.LanguageId;
                documentation.Documentation = bpe_documentation.Documentation;

                to.Add(documentation);
                documentation = null;
            }

            return to;
        }

        /// <summary>
        /// Maps each ActivityProfileBE to an ActivityProfile carrying only PrfNameId and
        /// PrfDescription, in the same order.
        /// </summary>
        private static List<ServiceC.ActivityProfile> TranslateProfiles(List<BusinessE.ActivityProfileBE> from)
        {
            List<DataContracts.ActivityInfo.ActivityProfile> to = new List<ServiceC.ActivityProfile>();
            ServiceC.ActivityProfile profile;

            foreach (BusinessE.ActivityProfileBE bpe_profile in from)
            {
                profile = new ServiceC.ActivityProfile();
                profile.PrfNameId = bpe_profile.PrfNameId;
                profile.PrfDescription = bpe_profile.PrfDescription;

                to.Add(profile);
                profile = null;
            }

            return to;
        }
    }
}
