/*
 * Converts an instance viewer entity into its contract by walking down nested levels, with one
 * method per level. The levels run from the viewer to the inbox set, then to the list of inbox
 * views, then to each instances view, and finally to its instance list. Each level wraps or copies
 * its child and keeps list order. Scalar ids are copied flat only at the leaf. No level accepts
 * null, since each reads its input's members directly.
 */
#region Using directives

using BusinessE = BusinessEntities.BusinessProcess.InstanceViewer;
using ServiceC = ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo;

using System.Collections.Generic;

#endregion

namespace ServiceInterface.BusinessProcess.Translators
{
    public static class BPInstanceViewerTranslator
    {
        public static ServiceC.InstancesViewer TranslateBE(BusinessE.InstancesViewerBE from)
        {
            // The entity's Inbox property feeds the contract's InboxsView.
            return new ServiceC.InstancesViewer
                {
                    InboxsView = TranslateInboxsBE(from.Inbox)
                };
        }

        private static ServiceC.InboxsView TranslateInboxsBE(BusinessE.InboxsViewBE from)
        {
            return new ServiceC.InboxsView
                {
                    Inboxs = TranslateInboxBE(from.InboxView)
                };
        }

        /// <summary>
        /// Each inbox view keeps its FindInHistoric flag, and its Instances is converted by the
        /// single-object overload of TranslataInstancesView.
        /// </summary>
        private static List<ServiceC.InboxView> TranslateInboxBE(List<BusinessE.InboxViewBE> from)
        {

            var to = new List<ServiceC.InboxView>();
            ServiceC.InboxView toInstance;

            foreach (var fromInstance in from)
            {
                toInstance = new ServiceC.InboxView
                    {
                        FindInHistoric = fromInstance.FindInHistoric,
                        Instances = TranslataInstancesView(fromInstance.Instances)
                    };

                to.Add(toInstance);
                toInstance = null;
            }

            return to;
        }

        /// <summary>
        /// This overload unwraps the Instance list and passes it to the list overload below, which
        /// the compiler picks by argument type.
        /// </summary>
        private static ServiceC.InstancesView TranslataInstancesView(BusinessE.InstancesViewBE from)
        {
            var to = new ServiceC.InstancesView
                {
                    Instance = TranslataInstancesView(from.Instance)
                };


            return to;
        }

        /// <summary>
        /// Each InstanceViewBE becomes one InstanceView with its id, description and organisation
        /// fields copied unchanged, in source order.
        /// </summary>
        private static List<ServiceC.InstanceView> TranslataInstancesView(List<BusinessE.InstanceViewBE> from)
        {

            var to = new List<ServiceC.InstanceView>();
            ServiceC.InstanceView toInstance;

            foreach (var fromInstance in from)
            {
                toInstance = new ServiceC.InstanceView
                    {
                        ActivityId = fromInstance.ActivityId,
                        Description = fromInstance.Description,
                        Id = fromInstance.Id,
                        OrgId = fromInstance.OrgId,
                        PngId = fromInstance.PngId,
                        PrfId = fromInstance.PrfId,
                        SubProId = fromInstance.SubProId,
                        UoId = fromInstance.UoId,
                        VersionId = fromInstance.VersionId
                    };

                to.Add(toInstance);
                toInstance = null;
            }

            return to;
        }
    }
}
