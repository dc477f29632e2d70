/*
 * Converts data-contract attributes into business entities: the public overload walks the list and
 * passes each item to the private overload, which copies id, value and any extended value.
 */
using BusinessEntities.TorvaTra.Instance;
using System.Collections.Generic;
using ServiceInterface.TorvaTra.DataContracts;

namespace ServiceInterface.TorvaTra.Translators
{
    public static class OBPIAttributesTranslator
    {
        public static List<AttributeBE> TranslateDC(List<Attribute> from)
        {
            List<AttributeBE> lstAttributeBE = new List<AttributeBE>();
            // A null input yields an empty list rather than null, so the result can always be
            // enumerated.
            if (from != null)
            {
                foreach (Attribute item in from)
                {
                    lstAttributeBE.Add(TranslateDC(item));
                }
            }

            return lstAttributeBE;
        }

        private static AttributeBE TranslateDC(Attribute from)
        {
            AttributeBE to = new AttributeBE();
            to.Id = from.Id;
            to.Value = from.Value;

            // Without an extended value, AtrExtValue is left unset on the new entity.
            if (from.AttrExtValue != null)
            {
                AttributeExtendedValueBE attributeExtendedValue = new AttributeExtendedValueBE();
                attributeExtendedValue.ContentType = from.AttrExtValue.ContentType;
                attributeExtendedValue.Data = from.AttrExtValue.Data;
                to.AtrExtValue = attributeExtendedValue;
            }

            return to;
        }
    }
}
