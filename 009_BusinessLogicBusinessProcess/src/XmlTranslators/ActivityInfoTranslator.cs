namespace BusinessLogic.BusinessProcess.XmlTranslators {
  using System.Data;
  using System.Xml;
  using System.Collections.Generic;
  using BusinessEntities.BusinessProcess.TreeView;
  using BusinessEntities.BusinessProcess.Inbox;
  using BusinessEntities.BusinessProcess.ActivityInfo;
  using BusinessLogic.Common.Helpers;
  using System;
  using System.Data.SqlTypes;
  using System.Text;
  using BusinessLogic.BusinessProcess;

  ///<summary>
  /// Función traductora de los resultados del querystore generado por el método
  /// GetActivityDescription.
  ///</summary>
  public static class ActivityInfoTranslator {

    /// <summary>
    /// Empty RTF document used so each language always carries valid RTF documentation even when
    /// the engine returns none.
    /// </summary>
    private const string RTF_BLANK = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang3082\\uc1 }\\r\\n";

    /// <summary>
    /// Translator de las documentación / Descripción de una entidad
    /// </summary>
    /// <param name="pszSpanish">Parametro de tipo string que contiene Xml de la descripción en español.</param>
    /// <param name="pszEnglish">Parametro de tipo string que contiene Xml de la descripción en ingles.</param>
    /// <returns>Lista con los lenguaje de la actividad</returns>
    public static List<LanguageBE> TranslateActivityDocumentation(string pszSpanish, string pszEnglish) {
      //Creacion del objeto de retorno.
      List<LanguageBE> oLanguageList = new List<LanguageBE>();

      //Creacion de objetos Internos
      LanguageBE oLanguageSpanishBE = new LanguageBE();
      LanguageBE oLanguageEnglishBE = new LanguageBE();


      string sLanguageDescription = null;
      
      //Adicionación del lenguage Español
      oLanguageSpanishBE.LanguageId = "Spanish";
      // The Spanish entry is always added first and English second, each defaulting to RTF_BLANK
      // when no text is found.
      sLanguageDescription = TranslateActivityBpProperties(pszSpanish);
      if (string.IsNullOrEmpty(sLanguageDescription)) {
          sLanguageDescription = RTF_BLANK;
      }
      oLanguageSpanishBE.Documentation = sLanguageDescription;
      oLanguageList.Add(oLanguageSpanishBE);

      //Adicionación del lenguage Inglés
      oLanguageEnglishBE.LanguageId = "English";
      sLanguageDescription = TranslateActivityBpProperties(pszEnglish);
      if (string.IsNullOrEmpty(sLanguageDescription)) {
          sLanguageDescription = RTF_BLANK;
      }
      oLanguageEnglishBE.Documentation = sLanguageDescription;
      oLanguageList.Add(oLanguageEnglishBE);
   

      return oLanguageList;

    }

    /// <summary>
    /// Translator de los perfiles de una actividad.
    /// </summary>
    /// <param name="pszProfiles">Parámetro de tipo string que contiene el XML de los perfiles.</param>
    /// <returns>Lista con los perfiles de la actividad</returns>
    public static List<ActivityProfileBE> TranslateActivityProfiles(string pszProfiles) {

        List<ActivityProfileBE> rProf = new List<ActivityProfileBE>();

      if (!string.IsNullOrEmpty(pszProfiles)) {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(pszProfiles);

        ActivityProfileBE rPf;
          // Each Profile must have Properties/ProfId and ProfDescription, otherwise InnerText on a
          // null node throws.
          foreach (XmlNode nodeProfile in doc.SelectNodes("//Profiles/Profile")) {
                rPf = new ActivityProfileBE();
                rPf.PrfNameId = nodeProfile.SelectSingleNode("Properties/ProfId").InnerText;
                rPf.PrfDescription = nodeProfile.SelectSingleNode("Properties/ProfDescription").InnerText;
                rProf.Add(rPf);
                rPf = null;
            }
        rPf = null;
      }
      return rProf;
    }


      /// <summary>
    /// Translator de la descripción de una actividad.
    /// </summary>
    /// <param name="pszBpDescription">Parámetro de tipo string que contiene el XML de la instancia.</param>
    /// <returns>Cadena con la definión del proceso</returns>
      public static string TranslateActivityBpProperties(string pszBpDescription) {
        string szDescription = string.Empty;
        if (!string.IsNullOrEmpty(pszBpDescription)) {
            // Only the text from the first "<string>" onward is parsed, which drops any wrapper or
            // declaration before it; input without that tag returns an empty string.
            int iPosInicial = pszBpDescription.IndexOf("<string>");
            if (iPosInicial != -1) {
                XmlDocument doc = new XmlDocument();
                    doc.LoadXml(pszBpDescription.Substring(iPosInicial));
                    // If the string element is empty the result stays string.Empty rather than
                    // null.
                    if (!string.IsNullOrEmpty(doc.SelectSingleNode("//string").InnerText)) {
                        szDescription = doc.SelectSingleNode("//string").InnerText;
                    }
                    doc = null;
                }
            }
        return szDescription;
            
      }

      /// <summary>
      /// Translator de la descripción de una actividad.
      /// </summary>
      /// <param name="poDtaActivity">Parámetro de tipo DataTable que contiene el resultado de la QueryStore generada.</param>
      /// <returns>Descripción de la actividad</returns>
      public static string TranslateActivityDescription(DataTable poDtaActivity, string pszLanguageId) {
        string szActivityDescription = string.Empty;

        // Rows[0] throws IndexOutOfRangeException on an empty table rather than returning null, so
        // the table must have at least one row.
        if (poDtaActivity.Rows[0] != null) {
            if (poDtaActivity.Rows[0].ItemArray[5] != null) {
                // Column 5 holds the definition as UTF-16 bytes; a DBNull value passes the null
                // check and then fails the byte[] cast.
                string szDefinition = Encoding.Unicode.GetString((byte[])poDtaActivity.Rows[0].ItemArray[5]);
                XmlDocument doc = new XmlDocument();
                    doc.LoadXml(szDefinition);

                    // Looks up the Description node for the requested language; when none matches,
                    // the result stays empty.
                    XmlNode node = (new XmlNodeHelper(doc.SelectSingleNode("Activity/Description/Languages")))
                            .LanguageGetOne(pszLanguageId);

                    if (node != null) {
                        szActivityDescription = (new XmlNodeHelper(node))
                            .ReadText("Description");
                    }
                }
            }
        return szActivityDescription;
      }
    }
}
