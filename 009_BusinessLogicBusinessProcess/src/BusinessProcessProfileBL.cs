using System.Data;
using Elrevio.LorneZa.Helpers.Serialization;
using System.Collections.Generic;
using BusinessLogic.Common;
using ResourceAccess.Common;
using BusinessEntities.BusinessProcess.Inbox;
using BusinessLogic.BusinessProcess.Interfaces;
using ResourceAccess.BusinessProcess.Interfaces;
using System.Text;

namespace BusinessLogic.BusinessProcess
{
	/// <summary>
	/// Encapsula la lógica relacionada con perfiles de procesos.
	/// </summary>
	public class BusinessProcessProfileBL : BaseBL, IBusinessProcessProfileBL
	{
		IBusinessProcessProfile m_ProfileDAC;

		public BusinessProcessProfileBL(IBusinessProcessProfile pProfileDAC)
		{
			this.m_ProfileDAC = pProfileDAC;
		}

		#region ProfileGetOne
		/// <summary>
		/// Retorna datos del perfil de un proceso
		/// </summary>
		/// <param name="pOrgId">Identificador de la organización</param>
		/// <param name="pUoId">Identificador de la unidad organizativa</param>
		/// <param name="pPrfId">Identificador del perfil</param>
		/// <param name="pPngId">Identificador del proceso</param>
		/// <param name="pVersion">Versión del proceso</param>
		/// <returns>Datos del perfil</returns>
		public ProfileBE ProfileGetOne(string pOrgId, string pUoId, string pPrfId, int pPngId, int pVersion)
		{
			DataSet dstProfileDef;

			// Starts as an empty profile, so a missing row, an empty result set or a null
			// PrfDefinition cell returns an empty ProfileBE rather than null.
			ProfileBE oProfileBE = new ProfileBE();

			Dictionary<string, string> oParams = new Dictionary<string, string>();
			oParams.Add("OrgId", pOrgId.ToString());
			oParams.Add("UoId", pUoId.ToString());
			oParams.Add("PrfId", pPrfId.ToString());
			oParams.Add("PngId", pPngId.ToString());
			oParams.Add("VersionId", pVersion.ToString());
			base.ValidarParametros(oParams);

            dstProfileDef = this.m_ProfileDAC.ProfileGetOne(pOrgId, pUoId, pPrfId, pPngId, pVersion);
            if (dstProfileDef.Tables.Count > 0 && dstProfileDef.Tables[0].Rows.Count > 0)
            {
                byte[] instData = dstProfileDef.Tables[0].Rows[0]["PrfDefinition"] as byte[];
                if (instData != null)
                {
                    // PrfDefinition holds the profile XML as UTF-16 (Encoding.Unicode) bytes;
                    // decoding with any other encoding would garble the text before translation.
                    oProfileBE = XmlTranslators.XmlProfileTranslator.TranslateXmlProfile(Encoding.Unicode.GetString(instData));
                }
            }

			return oProfileBE;
		}
		#endregion

	}
}
