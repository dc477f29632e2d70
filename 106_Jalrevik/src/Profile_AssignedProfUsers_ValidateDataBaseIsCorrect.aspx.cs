/*
 * Returns True or False for whether the database was modified, checking the profile-user engine
 * first and the user-interface engine only when that check is false.
 */
using System;
using System.Web.UI;
public class Profiles_Profile_AssignedProfUsers_ValidateDataBaseIsCorrect : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Clear();
        Response.AddHeader("pragma", "no-cache");
        Response.CacheControl = "Private";
        Response.Expires = 0;
        Jalrevik.ProfUsers.Engine prfusrEngine = new Jalrevik.ProfUsers.Engine();
        Jalrevik.UsrInterface.Engine usrEngine = new Jalrevik.UsrInterface.Engine();
        if (prfusrEngine.IsDataBaseModificated())
        {
            Response.Write(true.ToString());
            // Ends the request so the second engine's result is not appended after True.
            Response.End();
        }
        Response.Write(usrEngine.IsDataBaseModificated().ToString());
        usrEngine = null;
    }
}
