namespace BusinessLogic.BusinessProcess {
  using System;
  using BusinessLogic.Common;
  using BusinessLogic.Common.Exceptions;
  using BusinessLogic.BusinessProcess.XmlTranslators;
  using BusinessLogic.BusinessProcess.Interfaces;
  using ResourceAccess.Common;
  using BusinessEntities.BusinessProcess.TreeView;
  using BusinessLogic.BusinessProcess.Factories;

  /// <summary>
  /// Builds the tree view of an entity by calling the engine through the injected COM interface and
  /// translating its XML.
  /// </summary>
  public class TreeViewBL : BaseBL {
    #region ATTRIBUTES

    IInterfazCOM m_oCom = null;

    #endregion

    #region CONSTRUCTORS
    public TreeViewBL()
      : base() { }

    /// <summary>
    /// The parameterless constructor leaves m_oCom null, so GetTreeView can only be used on
    /// instances built with this overload.
    /// </summary>
    public TreeViewBL(string pszLanguageId, IInterfazCOM poICom)
      : base(pszLanguageId) {
      //Creacion de objetos internos
      m_oCom = poICom;
    }

    ~TreeViewBL() {
      m_oCom = null;
    }

    #endregion

    #region PUBLIC METHODS

    /// <summary>
    /// Obtiene la versión vigente de una entidad como un estructura XML embebida en un TreeViewBE.
    /// </summary>
    /// <param name="pszOrgId">parámetro del tipo string que posee el Id de organización.</param>
    /// <param name="pszUoId">parámetro del tipo string que posee el Id de formación.</param>
    /// <param name="pszProfId">parámetro del tipo string que posee el Id de un Profile.</param>
    /// <param name="pszUserId">parámetro del tipo string que posee el Id de usuario.</param>
    /// <param name="piTVMode">parámetro del tipo int que indica si el Xml que el mètodo devuelve se está pidiendo
    /// para la Gtf = "1" o no = "0".</param>
    /// <returns>
    /// Objeto del tipo TreeViewBE
    /// </returns>
    public TreeViewBE GetTreeView(string pszOrgId, string pszUoId, string pszProfId, string pszUserId, int piTVMode) {

      // Validacion de parámetros requeridos.
      ValidacionParametros(pszOrgId, pszUoId, pszProfId, pszUserId);

      // Every id is trimmed before being sent, so leading or trailing spaces never reach the
      // engine; the final true is passed to the engine call as given.
      return XmlTreeViewTranslator.TranslateXml(
          m_oCom.InvokeString(
              "TreeViewGetXml",
              pszOrgId.Trim(),
              pszUoId.Trim(),
              pszProfId.Trim(),
              pszUserId.Trim(),
              this.LanguageId.Trim(),
              piTVMode,
              true
          ));
    }

    #endregion

    #region PRIVATE METHODS

    /// <summary>
    /// Validacion de los parámetros necesarios para ejecutar la llamada al motor.
    /// </summary>
    /// <param name="pszOrgId">parámetro del tipo string que posee el Id de organización.</param>
    /// <param name="pszUoId">parámetro del tipo string que posee el Id de formación.</param>
    /// <param name="pszProfId">parámetro del tipo string que posee el Id de un Profile.</param>
    /// <param name="pszUserId">parámetro del tipo string que posee el Id de usuario.</param>
    private void ValidacionParametros(string pszOrgId, string pszUoId, string pszProfId, string pszUserId) {
      // Checks run in order OrgId, UoId, ProfId, UserId and stop at the first empty one, so the
      // message names only that parameter.
      string pszMessageException = string.Empty;

      // OrgId
      if (string.IsNullOrEmpty(pszOrgId)) {
        // A value made only of spaces passes this check and reaches the engine as an empty string
        // after trimming.
        pszMessageException = GetString("InvalidParameter", "OrgId");
        throw new InvalidParameterException(pszMessageException);
      }

      // UoId
      if (string.IsNullOrEmpty(pszUoId)) {
        pszMessageException = GetString("InvalidParameter", "UoId");
        throw new InvalidParameterException(pszMessageException);
      }

      // ProfId
      if (string.IsNullOrEmpty(pszProfId)) {
        pszMessageException = GetString("InvalidParameter", "ProfId");
        throw new InvalidParameterException(pszMessageException);
      }

      // UserId
      if (string.IsNullOrEmpty(pszUserId)) {
        pszMessageException = GetString("InvalidParameter", "UserId");
        throw new InvalidParameterException(pszMessageException);
      }
    }

    #endregion
  }
}
