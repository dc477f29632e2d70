/*
 * Business contract for reading a right's definition value under a language.
 */
namespace BusinessLogic.GeneralDomain.Interfaces
{
    using System;

    public interface IRights
    {
        String LanguageId { get; set; }
        String RightDefGetOne(String pItemId, String pGroupId);
    }
}
