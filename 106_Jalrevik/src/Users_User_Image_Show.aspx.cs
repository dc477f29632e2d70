/*
 * Writes a user's picture as the whole response, with the image/jpeg content type. Page_Load uses
 * the user held in the session key "__EntitiesUser_Imagen" if there is one, and otherwise loads
 * the user named by the "UId" query value. A missing picture falls back to a default GIF
 * re-encoded as JPEG. Any error replaces the output with "Error:" followed by the message.
 */
using Jalrevik.UsrInterface;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Imagen : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
      Users objUsers = new Users();
        try
        {
            
            if (this.Session["__EntitiesUser_Imagen"] != null)
            {
                objUsers = (Users)Session["__EntitiesUser_Imagen"];
                // A null picture serves the default image rather than an empty response.
                if (objUsers[0].UsrPicture != null)
                    GetUsrImage(objUsers);
                else
                    GetNoImage();

            }
            else
            {
                // Get User Image
              QueryStringHelper qshQuery = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);

                // Instantiate wrapper object
              Engine objUsrEngine = new Engine();

                

                // Get User
                objUsers = new Users();
                // The fallback looks the user up by "UId", not by "UsrId".
                objUsers = objUsrEngine.UsrGetOneUser(qshQuery.GetParam("UId"));
                if (objUsers[0].UsrPicture != null)
                    GetUsrImage(objUsers);
                else
                    GetNoImage();
            }
        }
        catch (Exception Exc)
        {
            // Clearing first discards any partly written image before the error text is written.
            Response.Clear();
            Response.Write("Error:" + Exc.Message.ToString());
        }
        finally
        {
            objUsers = null; 
        }

    }

    protected void GetUsrImage(Users objUser)
    {

        // The stored bytes are written unchanged under an image/jpeg content type, whatever their
        // real format. NoCache makes a newly uploaded picture show up on the next request.
        MemoryStream ms = new MemoryStream(objUser[0].UsrPicture);
        Response.Clear();
        Response.ContentType = "image/jpeg";
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        ms.WriteTo(Response.OutputStream);
    }

    protected void GetNoImage()
    {
        MemoryStream oMemoryStream = new MemoryStream();
        // The default GIF is loaded from the Images folder under the application base directory
        // and re-encoded as JPEG in memory. A missing file throws, and the catch in Page_Load
        // handles it.
        System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + @"\Images\" + "UsrNoImage.gif").Save(oMemoryStream, ImageFormat.Jpeg);
        Response.Clear();
        Response.ContentType = "image/jpeg";
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Response.BinaryWrite(oMemoryStream.ToArray()); // create the Jpeg output stream array


    }

}
