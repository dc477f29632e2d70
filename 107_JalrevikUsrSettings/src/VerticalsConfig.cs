/*
 * Returns the image folder path for verticals, read by Engine from the ImagesPath property of the
 * "VRT" service configuration entry. Errors arrive from Engine already logged and wrapped, and are
 * logged and wrapped once more here.
 */
using System; 
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights;

namespace Jalrevik.UsrSettings
{
	public class VerticalsConfig
	{  
		public string GetPathVerticalsImages()
		{
			try 
			{
				Engine eng = new Engine();
				string sPathImgVerticalConfig = eng.GetPathImagesVerticals();
				return sPathImgVerticalConfig;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al obtener el path de imagenespara los verticales\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
	}
}
