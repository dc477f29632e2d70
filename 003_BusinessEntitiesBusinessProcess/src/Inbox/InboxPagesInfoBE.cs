/*
 * Paging figures for an inbox: item and record counts, the page count, rows per page and the
 * current page, each a plain int with no checks.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    public class InboxPagesInfoBE
    {
        public int ItemsCount
        {
            get; set;
        }
        public int PagesCount
        {
            get; set;
        }
        public int RowsByPage
        {
            get; set;
        }
        public int CurrentPage
        {
            get; set;
        }
        public int RecordsCount
        {
            get; set;
        }
    }

}
