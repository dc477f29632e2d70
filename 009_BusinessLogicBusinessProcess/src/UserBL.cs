/*
 * Fetches a user's properties through the injected data-access object and maps the first result
 * set into a UserPropertiesBE, returning an empty entity when nothing comes back.
 */
namespace BusinessLogic.BusinessProcess {
  using System.Collections.Generic;
  using System.Data;
  using BusinessLogic.Common;
  using BusinessLogic.BusinessProcess.XmlTranslators;
  using BusinessEntities.BusinessProcess.Inbox;

  public class UserBL : BaseBL, BusinessLogic.BusinessProcess.Interfaces.IUserBL {
    #region ATTRIBUTES

    ResourceAccess.BusinessProcess.Interfaces.IUser m_UserDAC;

    #endregion

    #region CONSTRUCTORS

    public UserBL(ResourceAccess.BusinessProcess.Interfaces.IUser pUserDAC) {
      m_UserDAC = pUserDAC;
    }

    #endregion

    #region PUBLIC METHODS

    /// <summary>
    /// Obtiene las propiedades de un usuario.
    /// </summary>
    /// <param name="pUserId">Id del usuario.</param>
    /// <param name="pszConnectionString">Cadena de conexión a utilizar.</param>
    /// <returns>Objeto del tipo UserPropertiesBE</returns>
    public UserPropertiesBE GetUsrProperties(string pUserId, string pszConnectionString) {
      DataSet dsUser;
      Dictionary<string, string> oParameters;
      UserPropertiesBE oUserPropertiesBE = new UserPropertiesBE();

      // Validacion de parámetros requeridos.
      oParameters = new Dictionary<string, string>();
      // pUserId must be non-null here, since ToString is called on it before the parameters are
      // checked.
      oParameters.Add("UserId", pUserId.ToString());
      ValidarParametros(oParameters);

      dsUser = m_UserDAC.GetUsrProperties(pUserId, pszConnectionString);
      // A missing table or zero rows leaves the freshly constructed entity in place, so callers
      // get an empty object, never null.
      if (dsUser.Tables.Count > 0 && dsUser.Tables[0].Rows.Count > 0) {
        oUserPropertiesBE = XmlUserTranslator.TranslateXmlUser(dsUser);
      }

      return oUserPropertiesBE;
    }

    #endregion
  }
}
