/*
 * Converts an instances entity into the InstanceInfo contract, producing one contract Instance per
 * entity instance. Each instance carries its attributes, its DSG attributes, its activity with
 * profiles, and its business-process tree. The tree is converted by
 * BPTreeViewTranslator.TranslateBE. None of the private helpers checks for null, so every nested
 * object and list they read must be present, or a NullReferenceException follows.
 */
#region Using directives

using BusinessE = BusinessEntities.BusinessProcess.InstanceInfo;
using ServiceC = ServiceInterface.BusinessProcess.DataContracts.InstanceInfo;

using System.Collections.Generic;

#endregion

namespace ServiceInterface.BusinessProcess.Translators
{
    public static class BPInstanceInfoTranslator
    {
        public static ServiceC.InstancesInfo TranslateBE(BusinessE.InstancesBE from)
        {
            ServiceC.InstancesInfo to = new ServiceC.InstancesInfo();

            to.InstanceInfo = new List<DataContracts.InstanceInfo.Instance>();
            // TranslateInstance always returns a new list, so InstanceInfo is never null, though
            // it may be empty.
            to.InstanceInfo = TranslateInstance(from);

            return to;
        }

        private static List<ServiceC.Instance> TranslateInstance(BusinessE.InstancesBE from)
        {
            List<ServiceC.Instance> to = new List<ServiceC.Instance>();

            ServiceC.Instance instance;

            // from.Instance must be non-null. Instances are kept in source order.
            foreach (BusinessE.InstanceBE bpe_instance in from.Instance)
            {
                instance = new ServiceC.Instance();
                instance.InsId = bpe_instance.InsId;
                instance.Description = bpe_instance.Description;
                instance.DateInit = bpe_instance.DateInit;
                instance.DateDue = bpe_instance.DateDue;
                instance.UserInt = bpe_instance.UserInt;
                // The entity uses the spelling Atributes. Its contents are copied into the
                // contract's Attributes.
                instance.Attributes = TranslateInstAtributes( bpe_instance.Atributes );
                instance.AttributesDSG = TranslateInstAtributesDSG(bpe_instance.AtributesDSG);
                // The tree-view translator reads BusinessProcesses and Delegates on this object,
                // so BusinessProcessData itself must be non-null.
                instance.BusinessProcessData = BPTreeViewTranslator.TranslateBE( bpe_instance.BusinessProcessData );
                instance.Activity = TranslateInstActivity( bpe_instance.Activity );
                // FindInHistoric is copied unchanged.
                instance.FindInHistoric = bpe_instance.FindInHistoric;
                
                to.Add(instance);
                instance = null;
            }

            return to;
        }

        /// <summary>
        /// from.Atribute must be non-null. Each entity attribute becomes one InstAttribute, with
        /// UserAtribute copied to UserAttribute.
        /// </summary>
        private static ServiceC.InstAttributes TranslateInstAtributes( BusinessE.AtributesBE from )
        {
            ServiceC.InstAttributes to = new ServiceC.InstAttributes();

            to.Attribute = new List<DataContracts.InstanceInfo.InstAttribute>();

            ServiceC.InstAttribute attribute;

            foreach( BusinessE.AtributeBE bpe_attribute in from.Atribute )
            {
                attribute = new ServiceC.InstAttribute();
                attribute.ExtendedValue = bpe_attribute.ExtendedValue;
                attribute.Id = bpe_attribute.Id;
                attribute.PngInstanceId = bpe_attribute.PngInstanceId;
                attribute.UserAttribute = bpe_attribute.UserAtribute;
                attribute.Value = bpe_attribute.Value;

                to.Attribute.Add( attribute );
                attribute = null;
            }

            return to; 
        }

        /// <summary>
        /// Produces one InstAttributeDSG per source item, copying only Id and Value.
        /// </summary>
        private static ServiceC.InstAttributesDSG TranslateInstAtributesDSG(BusinessE.AtributesDSGBE from)
        {
            ServiceC.InstAttributesDSG to = new ServiceC.InstAttributesDSG();

            to.AttributeDSG = new List<DataContracts.InstanceInfo.InstAttributeDSG>();

            ServiceC.InstAttributeDSG attribute;

            foreach (BusinessE.AtributeDSGBE bpe_attribute in from.AtributeDSG)
            {
                attribute = new ServiceC.InstAttributeDSG();
                attribute.Id = bpe_attribute.Id;
                attribute.Value = bpe_attribute.Value;
                
                to.AttributeDSG.Add(attribute);
                attribute = null;
            }

            return to;
        }

        /// <summary>
        /// The activity and its Profiles must be non-null. Id and Description are copied, and
        /// profiles are converted by TranslateInstProfiles.
        /// </summary>
        private static ServiceC.InstActivity TranslateInstActivity( BusinessE.ActivityInstBE from )
        {
            ServiceC.InstActivity to = new ServiceC.InstActivity();

            to.Id = from.Id;
            to.Description = from.Description;
            to.Profiles = TranslateInstProfiles( from.Profiles );

            return to;
        }

        /// <summary>
        /// from.Profile must be non-null. Only Description is taken from each profile, so the
        /// output keeps the source count and order.
        /// </summary>
        private static ServiceC.InstProfiles TranslateInstProfiles( BusinessE.InstProfilesBE from )
        {
            ServiceC.InstProfiles to = new ServiceC.InstProfiles();
            to.Profile = new List<DataContracts.InstanceInfo.InstProfile>();

            ServiceC.InstProfile profile;

            foreach( BusinessE.InstProfileBE bpe_profile in from.Profile )
            {
                profile = new ServiceC.InstProfile();
                profile.Description = bpe_profile.Description;
                profile.functions = null; // no se envían funciones.

                to.Profile.Add( profile );
                profile = null;
            }

            return to;
        }
    }
}
