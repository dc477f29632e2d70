/*
 * Base class holding a settable transaction id and language id.
 */
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace Jalrevik.Forms.BackEnd.BC
{
    public class BaseBC
    {
        public long TrxId { get; set; }
        public string LangId { get; set; }

    }
}
