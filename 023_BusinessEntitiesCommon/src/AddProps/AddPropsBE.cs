namespace BusinessEntities.Common.AddProps
{
    /// <summary>
    /// AddProps Business entity
    /// </summary>
    public class AddPropsBE
    {
        /// <summary>Sets or Gets profile</summary>
        public string PrfId{get;set;}

        /// <summary>Sets or Gets GrpId</summary>
        public string GrpId{get;set;}

        /// <summary>Sets or Gets ItemId</summary>
        public string ItemId{get;set;}

        /// <summary>Sets or Gets ItemValue</summary>
        public string ItemValue{get;set;}

    }
}
