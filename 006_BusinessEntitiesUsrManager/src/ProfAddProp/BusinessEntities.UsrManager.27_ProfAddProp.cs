/*
 * Data holders for a two-level grouping: an ExtPropBE keeps an id, a description and a list of
 * ItemBE entries, each carrying its value as a string.
 */
using System.Collections.Generic;

namespace BusinessEntities.UsrManager.ProfAddProp
{
    public class ExtPropBE
    {
        public string GrpDescription { get; set; }
        public string GrpId { get; set; }
        public List<ItemBE> ItemCollection { get; set; }
    }

    public class ItemBE
    {
        public string ItemDescription { get; set; }
        public string ItemId { get; set; }
        public string ItemValue { get; set; }
    }
}
