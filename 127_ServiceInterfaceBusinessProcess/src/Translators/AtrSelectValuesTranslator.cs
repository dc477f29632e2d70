/*
 * Copies a list of inbox select-value entities into message-contract objects, keeping Value, Text
 * and SelfJoin and the order of the list. A null input returns null, not an empty list, while an
 * empty input returns an empty list.
 */
#region Using directives

using SR = BusinessEntities.BusinessProcess.Inbox;
using DC = ServiceInterface.BusinessProcess.MessageContracts;

using System.Collections.Generic;

#endregion

namespace ServiceInterface.BusinessProcess.Translators
{
    public static class AtrSelectValuesTranslator
    {
        internal static List<DC.BusinessProcessAtrSelectValue> TranslateBE(List<SR.BusinessProcessAtrSelectValue> atrSelectValues)
        {
            List<DC.BusinessProcessAtrSelectValue> response = null;
            
            if (atrSelectValues != null)
            {
                response = new List<DC.BusinessProcessAtrSelectValue>();

                // Each item must be non-null, because its fields are read without a check.
                foreach (var atrSelectValue in atrSelectValues)
                {
                    response.Add(
                        new DC.BusinessProcessAtrSelectValue()
                        {
                            Value = atrSelectValue.Value,
                            Text = atrSelectValue.Text,
                            SelfJoin = atrSelectValue.SelfJoin
                        });
                }
            }

            return response;
        }
    }
}
