/*
 * Sets the error label from the query string. A known key picks one of two fixed HTML messages,
 * and a non-blank msg value overrides the key after HTML encoding. Anything else falls back to the
 * generic unexpected-error message.
 */
namespace Jalrevik.Forms.FrontEnd.Host.Web.v2.Error
{
using log4net;
using System;
using Jalrevik.Forms.BackEnd.SVC.ServiceImplementation;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Jalrevik.Forms.BackEnd.BC;
using Jalrevik.Forms.BackEnd.BE;

public partial class Error : System.Web.UI.Page
{
	public const string QUERY_STRING_RESOURCE_KEY = "key";
	public const string QUERY_STRING_MESSAGE = "msg";

	/// <summary>
	/// Both message constants hold markup and are assigned to the label as-is, so they render as
	/// HTML.
	/// </summary>
	private const string UNEXPECTED_MESSAGE = "<strong>¡Atención!</strong> Se ha producido un error no esperado. Por favor, intente nuevamente.";
    private const string TRXIDNOTVALID_MESSAGE = "<strong>¡Atención!</strong> TrxId inválido.";

	protected void Page_Load(object sender, EventArgs e)
	{

		string strResourceKeyMessage = null;
		
		if (!string.IsNullOrWhiteSpace(Request.QueryString[QUERY_STRING_RESOURCE_KEY]))
		{
			try
			{
				strResourceKeyMessage = getMessageFromKey(Request.QueryString[QUERY_STRING_RESOURCE_KEY]);
			}
			catch (Exception) {}
		}

		// This is checked after the key, so a non-blank msg wins over it; the encoding keeps text
		// from the query string from rendering as markup.
		if (!string.IsNullOrWhiteSpace(Request.QueryString[QUERY_STRING_MESSAGE]))
		{
			strResourceKeyMessage = HttpUtility.HtmlEncode(Request.QueryString[QUERY_STRING_MESSAGE]);
		}

        if (!string.IsNullOrWhiteSpace(strResourceKeyMessage))
        {
            lblMessage.Text = strResourceKeyMessage;
        }
        else { 
		    lblMessage.Text = UNEXPECTED_MESSAGE;
        }
	}

	private string getMessageFromKey(string key)
	{

		// Any key other than TRXIDNOTVALID yields the unexpected message, so this never returns
		// null or empty.
		switch (key)
		{
			case "UNEXPECTED":
				return UNEXPECTED_MESSAGE;
			case "TRXIDNOTVALID":
				return TRXIDNOTVALID_MESSAGE;
			default:
				return UNEXPECTED_MESSAGE;
		}

	}

}
}
