/*
 * Translates inbox data between contracts and business entities in both directions. TranslateDC
 * turns incoming filters and a search mode into entities. TranslateBE turns inboxes, instance
 * viewers and their nested instances, users and attributes into contracts. Enums cross the
 * boundary by name through Enum.Parse. Optional nested lists and sub-objects are mostly replaced
 * by empty objects when null, so callers usually get non-null collections.
 */
using System;

namespace ServiceInterface.BusinessProcess.Translators
{
    #region Using directives

    using System.Collections.Generic;
    using DataContracts.Inbox;
    using WSInboxBE = BusinessEntities.BusinessProcess.Inbox;

    #endregion

    /// <summary>
    ///     class BPInboxTranslator
    /// </summary>
    public static class BPInboxTranslator
    {
        #region Public Methods

        /// <summary>
        /// A null filter list yields an empty list rather than null. Otherwise one entity is
        /// produced per filter, in order.
        /// </summary>
        public static List<WSInboxBE.InstanceFilterBE> TranslateDC(List<InstanceFilter> from)
        {
            List<WSInboxBE.InstanceFilterBE> list = new List<WSInboxBE.InstanceFilterBE>();
            if (from != null)
            {
                foreach (var fromInstanceFilter in from)
                {
                    var to = TranslateDC(fromInstanceFilter);
                    list.Add(to);
                }
            }
            return list;
        }

        /// <summary>
        /// Each filter must be non-null. Both enums are converted by member name. If a name does
        /// not exist in the target enum, Enum.Parse throws ArgumentException. An unnamed numeric
        /// value becomes digits through ToString and is parsed back to the same number.
        /// </summary>
        private static WSInboxBE.InstanceFilterBE TranslateDC(InstanceFilter from)
        {
            WSInboxBE.InstanceFilterBE to = new WSInboxBE.InstanceFilterBE
                {
                    ConvertType = (WSInboxBE.InstanceConvertType)Enum.Parse(typeof(WSInboxBE.InstanceConvertType), from.ConvertType.ToString()),
                    AttributeId = from.AttributeId,
                    AttributeValue = from.AttributeValue,
                    EvalType = (WSInboxBE.InstanceEvalOperatorType) Enum.Parse(typeof(WSInboxBE.InstanceEvalOperatorType), from.EvalType.ToString())
                };

            return to;
        }

        /// <summary>
        /// The inbox entity must be non-null. Instances is always a list, empty when the source has
        /// none. Properties is always an object, supplied by the overload below.
        /// </summary>
        public static Inbox TranslateBE(WSInboxBE.InboxBE from)
        {
            Inbox to = new Inbox();

            to.Instances = new List<InboxInstance>();
            if (from.Instances != null)
            {
                foreach (WSInboxBE.InboxInstanceBE fromInstance in from.Instances)
                {
                    InboxInstance toInstance = TranslateBE(fromInstance);
                    to.Instances.Add(toInstance);
                }
            }

            to.Properties = TranslateBE(from.Properties);

            return to;
        }

        /// <summary>
        /// For a null properties entity, this returns an InboxProperties with default fields and
        /// with Config and Pages left unset. Otherwise Config and Pages are always created, and
        /// they keep default values when the matching source part is null.
        /// </summary>
        private static InboxProperties TranslateBE(WSInboxBE.InboxPropertiesBE from)
        {
            InboxProperties to = new InboxProperties();

            if (from != null)
            {
                to.ActDescription = from.ActDescription;
                to.ActExecutionType = from.ActExecutionType;
                to.ActId = from.ActId;
                to.ActType = from.ActType;
                to.OrgId = from.OrgId;
                to.PngDescription = from.PngDescription;
                to.PngId = from.PngId;
                to.PrfId = from.PrfId;
                to.SubProId = from.SubProId;
                to.UoId = from.UoId;
                to.VersionId = from.VersionId;

                to.Config = new InboxConfig();
                if (from.Config != null)
                {
                    to.Config.DueIsVisible = from.Config.DueIsVisible;
                    to.Config.FromIsVisible = from.Config.FromIsVisible;
                    to.Config.InstanceIsVisible = from.Config.InstanceIsVisible;
                    to.Config.MonoInstanceButtonIsVisible = from.Config.MonoInstanceButtonIsVisible;
                    to.Config.StartedIsVisible = from.Config.StartedIsVisible;
                }

                to.Pages = new InboxPagesInfo();
                if (from.Pages != null)
                {
                    to.Pages.CurrentPage = from.Pages.CurrentPage;
                    to.Pages.ItemsCount = from.Pages.ItemsCount;
                    to.Pages.PagesCount = from.Pages.PagesCount;
                    to.Pages.RowsByPage = from.Pages.RowsByPage;
                    to.Pages.RecordsCount = from.Pages.RecordsCount;

                }
            }

            return to;
        }

        /// <summary>
        /// The instance must be non-null. Attributes is always a list. From and LockedBy go through
        /// the UserPropertiesBE overload, so a null user in the source becomes an empty
        /// UserProperties.
        /// </summary>
        private static InboxInstance TranslateBE(WSInboxBE.InboxInstanceBE from)
        {
            InboxInstance to = new InboxInstance();

            to.ActId = from.ActId;

            to.Attributes = new List<InboxAttribute>();
            if (from.Attributes != null)
            {
                foreach (var fromAttribute in from.Attributes)
                {
                    InboxAttribute toAttribute = TranslateBE(fromAttribute);
                    to.Attributes.Add(toAttribute);
                }
            }
            
            to.Description = from.Description;
            to.Due = from.Due;
            to.DueLog = from.DueLog;
            to.From = TranslateBE(from.From);
            to.InsId = from.InsId;
            to.ISPAState = from.ISPAState;
            to.Locked = from.Locked;
            to.LockedBy = TranslateBE(from.LockedBy);
            to.IsUnRead = from.IsUnRead;
            to.PngInsIdMonoInst = from.PngInsIdMonoInst;
            to.Started = from.Started;
            to.SubProId = from.SubProId;

            return to;
        }

        /// <summary>
        /// A null user produces an empty UserProperties instead of null, so callers can read its
        /// fields safely.
        /// </summary>
        private static UserProperties TranslateBE(WSInboxBE.UserPropertiesBE from)
        {
            UserProperties to = new UserProperties();

            if (from != null)
            {
                to.Email = from.Email;
                to.FirstName = from.FirstName;
                to.Gender = from.Gender;
                to.LastName = from.LastName;
                to.UsrId = from.UsrId;
            }

            return to;
        }

        /// <summary>
        /// Each attribute entity must be non-null. Only Id and Value are carried over.
        /// </summary>
        private static InboxAttribute TranslateBE(WSInboxBE.InboxAttributeBE from)
        {
            InboxAttribute to = new InboxAttribute();

            to.Id = from.Id;
            to.Value = from.Value;

            return to;
        }


        /// <summary>
        /// Converts the search mode by name. A BPModeSearch member with no same-named
        /// BPModeSearchBE member makes Enum.Parse throw.
        /// </summary>
        internal static WSInboxBE.BPModeSearchBE TranslateDC(BPModeSearch from)
        {
            WSInboxBE.BPModeSearchBE to = (WSInboxBE.BPModeSearchBE)Enum.Parse(typeof(WSInboxBE.BPModeSearchBE), from.ToString());
            return to;

        }

        #endregion

        /// <summary>
        /// The viewer and its Inboxes list must be non-null. Each inbox goes through the public
        /// TranslateBE above, so it gets the same empty-list defaults.
        /// </summary>
        internal static InstanceViewer TranslateBE(WSInboxBE.InstanceViewerBE from)
        {
            var instance = new InstanceViewer
                {
                    Inboxes = new List<Inbox>()
                };

            foreach (var ws in from.Inboxes)
            {
                Inbox to = TranslateBE(ws);
                instance.Inboxes.Add(to);
            }
           
            return instance;
        }
    }
}
