/*
 * Converts a list of data-contract instance filters into business-entity filters, copying each
 * filter's attribute id, attribute value and evaluation condition, in input order.
 */
using BusinessEntities.TorvaTra;
using System.Collections.Generic;

namespace ServiceInterface.TorvaTra.Translators
{
	public static class InstanceFilterTranslator
	{      
		
        public static List<InstanceFilter> TranslateDCtoBE(List<DataContracts.InstanceFilter> plstInstanceFilter)
        {
            List<InstanceFilter> loEntity = new List<InstanceFilter>();
            // A null list throws when enumerated; an empty list returns an empty list.
            foreach (var item in plstInstanceFilter)
            {
                InstanceFilter loInstanceFilter = new InstanceFilter();

                loInstanceFilter.AtrId = item.AtrId;
                loInstanceFilter.AtrValue = item.AtrValue;
                loInstanceFilter.EvalCondition = item.EvalCondition;

                loEntity.Add(loInstanceFilter);
            }
            
            return loEntity;
        }
        
    }
}
