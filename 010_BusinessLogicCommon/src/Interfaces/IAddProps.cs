/*
 * Declares single-string lookups keyed by group and item, scoped to a profile, a user or neither,
 * plus a settable LanguageId.
 */
namespace BusinessLogic.Common.Interfaces
{
    public interface IAddProps
    {
        string AddPropPrfGetOne(string pPrfId, string pGroupId, string pItemId);
        string AddPropDefGetOne(string pGroupId, string pItemId);
        string AddPropUsrGetOne(string pUsrId, string pGroupId, string pItemId);


        string LanguageId { get; set; }
    }
}
