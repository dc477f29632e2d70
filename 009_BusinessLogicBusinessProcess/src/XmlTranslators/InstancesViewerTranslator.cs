namespace BusinessLogic.BusinessProcess.XmlTranslators {
  using System.Xml;
  using System.Collections.Generic;
  using BusinessEntities.BusinessProcess.TreeView;
  using BusinessEntities.BusinessProcess.Inbox;
  using BusinessEntities.BusinessProcess.ActivityInfo;
  using BusinessEntities.BusinessProcess.InstanceViewer;

  /// <summary>
  /// Función traductora de los resultados de la operación 'InstanceViewer' del motor.
  /// </summary>
  public static class InstancesViewerTranslator
  {

    #region PUBLIC METHODS

    /// <summary>
    /// Translator de los resultados de InstanceViewer desde las Inbox y Hostorico.
    /// </summary>
    /// <param name="poInbox">XmlDocument de las instancias en la Inbox</param>
    /// <param name="poInboxHistoric">XmlDocument de las instancias en el historico</param>
    /// <returns>InboxsViewBE con las Inbox encontradas</returns>
    public static InboxsViewBE TranslateInstancesViewer(XmlDocument poInbox, XmlDocument poInboxHistoric) {
        InboxsViewBE oInboxsViewBE = new InboxsViewBE();
        oInboxsViewBE.InboxView = new List<InboxViewBE>();

        // The list created above is replaced by the result of the translation.
        oInboxsViewBE.InboxView = TranslateInboxsViewer(poInbox, poInboxHistoric);

        return oInboxsViewBE;
    }
      #endregion

    #region PRIVATE METHODS
    
    /// <summary>
    /// Translator de los resultados de InstanceViewer desde las Inbox y Hostorico.
    /// </summary>
    /// <param name="poInbox">XmlDocument de las instancias en la Inbox</param>
    /// <param name="poInboxHistoric">XmlDocument de las instancias en el historico</param>
    /// <returns>List<InboxViewBE></returns>
    private static List<InboxViewBE> TranslateInboxsViewer(XmlDocument poInbox, XmlDocument poInboxHistoric) {
      List<InboxViewBE> oInboxFather = new List<InboxViewBE>();

      // Inbox entries come first and historic ones are appended after them, each marked by
      // FindInHistoric.
      oInboxFather = TranslateInboxView(poInbox, oInboxFather, false);
      oInboxFather = TranslateInboxView(poInboxHistoric, oInboxFather, true);

      return oInboxFather;
    }

      /// <summary>
      /// Translator de los resultados de InstanceViewer de una Inbox.
      /// </summary>
      /// <param name="poInstances">XmlNode de las instancias en la Inbox</param>
      /// <param name="poInboxFather">List<InboxViewBE> de Inboxs ya encontradas</param>
      /// <returns>List<InboxViewBE></returns>
    private static List<InboxViewBE> TranslateInboxView(XmlNode poInstances, List<InboxViewBE> poInboxFather, bool pbHistoric){
        // The "//" check scans the whole document, so an inbox list is only read when some
        // instance exists somewhere in it.
        if (poInstances.SelectSingleNode("//Instances/Instance") != null) {
            InboxViewBE oInboxViewBE;
            InstancesViewBE oInstancesViewBE;

            // Absolute path: only Inbox nodes under a root InstanceViewer element are read,
            // regardless of the node passed in.
            foreach (XmlNode nInbox in poInstances.SelectNodes("/InstanceViewer/Inboxs/Inbox")) {
                oInboxViewBE = new InboxViewBE();
                oInboxViewBE.Instances = new InstancesViewBE();

                oInstancesViewBE = new InstancesViewBE();
                oInstancesViewBE.Instance = new List<InstanceViewBE>();

                //Load instances
                oInstancesViewBE.Instance = TranslateInboxInstances(nInbox);
                oInboxViewBE.Instances = oInstancesViewBE;
                oInboxViewBE.FindInHistoric = pbHistoric;
                poInboxFather.Add(oInboxViewBE);
                oInboxViewBE = null;
                oInstancesViewBE = null;
            }
        }

        return poInboxFather;
    }

    /// <summary>
    /// Translator de las instancias de una Inbox.
    /// </summary>
    /// <param name="poInbox">XmlNode de las instancias en la Inbox</param>
    /// <returns>List<InstanceViewBE></returns>
    private static List<InstanceViewBE> TranslateInboxInstances(XmlNode poInbox) {
      List<InstanceViewBE> oInstanceView = new List<InstanceViewBE>();
      InstanceViewBE oInstanceViewBE;
      
      foreach (XmlNode node in poInbox.SelectNodes("Instances/Instance")) {
        //Creación del entity
        oInstanceViewBE = new InstanceViewBE();
        //Loading in the entity
        oInstanceViewBE.Id = int.Parse(node.SelectSingleNode("Properties/Id").InnerText);
        oInstanceViewBE.Description = node.SelectSingleNode("Properties/Description").InnerText;
        oInstanceViewBE.ActivityId = int.Parse(node.SelectSingleNode("Properties/ActId").InnerText);
        oInstanceViewBE.SubProId = int.Parse(node.SelectSingleNode("Properties/SubProId").InnerText);
        oInstanceViewBE.PngId = int.Parse(node.SelectSingleNode("Properties/PngId").InnerText);
        oInstanceViewBE.VersionId = int.Parse(node.SelectSingleNode("Properties/VersionId").InnerText);
        oInstanceViewBE.OrgId = node.SelectSingleNode("Properties/OrgId").InnerText;
        oInstanceViewBE.UoId = node.SelectSingleNode("Properties/UoId").InnerText;
        oInstanceViewBE.PrfId = node.SelectSingleNode("Properties/PrfId").InnerText;

        //adding to the list
        oInstanceView.Add(oInstanceViewBE);
        oInstanceViewBE = null;
      }

      return oInstanceView;
    }

    #endregion
  }
}
