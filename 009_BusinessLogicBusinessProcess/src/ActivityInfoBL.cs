/*
 * Builds an ActivityInfoBE for one activity from calls made through two IInterfazCOM objects given
 * to the constructor. The first object returns the activity row, its documentation and the process
 * description, and the second returns the assigned profiles and users as a string. GetActivityInfo
 * checks the ids, fetches and checks the activity row, then gathers the other pieces as serialized
 * strings chosen by the base class LanguageId. ActivityInfoTranslator turns each string into the
 * matching part of the result. The parameterless constructor sets no COM objects, so
 * GetActivityInfo needs the other constructor.
 */
using BusinessEntities.BusinessProcess.ActivityInfo;
using BusinessLogic.BusinessProcess.Exceptions;
using BusinessLogic.BusinessProcess.XmlTranslators;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using Elrevio.LorneZa.Helpers.Serialization;
using ResourceAccess.Common;
using System;
using System.Collections.Generic;
using System.Data;

namespace BusinessLogic.BusinessProcess
{
    /// <summary>
    /// Proporciona la lógica de negocio relacionada con la actividad 
    /// </summary>
    public class ActivityInfoBL : BaseBL
    {
        /// <summary>
        /// Used for the activity, documentation and process-description calls.
        /// </summary>
        private IInterfazCOM m_oCom;
        /// <summary>
        /// Used only for the call that fetches assigned profiles and users.
        /// </summary>
        private IInterfazCOM m_oComTrace;

        /// <summary>
        /// Constructor de la clase ActivityInfoBL
        /// </summary>
        public ActivityInfoBL()
        {
        }

        /// <summary>
        /// Constructor de la clase ActivityInfoBL
        /// </summary>
        public ActivityInfoBL(string pszLanguageId, IInterfazCOM poICom, IInterfazCOM poIComTrace)
            : base(pszLanguageId)
        {
            m_oCom = poICom;
            m_oComTrace = poIComTrace;
        }

        /// <summary>
        /// Destructor de la clase ActivityInfoBL
        /// </summary>
        ~ActivityInfoBL()
        {
            m_oCom = null;
            m_oComTrace = null;
        }

        /// <summary>
        /// Obtiene la información de la actividad
        /// </summary>
        /// <param name="piPngId">Identificador el BP</param>
        /// <param name="piVersionId">Identificador de la versión del BP</param>
        /// <param name="piActId">Identificador de la actividad dentro del proceso</param>
        /// <returns>Información de la actividad</returns>
        public ActivityInfoBE GetActivityInfo(int piPngId, int piVersionId, int piActId)
        {
            #region Validaciones Generales

            // Rejects any id below 1 before any remote call is made.
            ValidacionesGenerales(piPngId, piVersionId, piActId);

            #endregion

            //Obtener la actividad
            DataTable dtActivity;

            #region Obtener la actividad
            dtActivity = m_oCom.InvokeDataTable("ActivityGetOne", new object[] { piPngId, piVersionId, piActId });
            // Throws ActivityNotExistsException when the returned table has no rows, so later
            // steps can rely on at least one activity row.
            ValidacionesGenerales(dtActivity);
            #endregion

            string lstrActivityDocumentationRTF = string.Empty;
            string lstrActivityDocumentationHTML = string.Empty;


            // An empty or null LanguageId fills both documentation strings, and "spanish" in any
            // letter case fills only the RTF string. Any other value fills only the HTML string,
            // and whichever string stays empty is still passed to the translator.
            if (string.IsNullOrEmpty(LanguageId))
            {
                //Se obtiene ambos idiomas
                lstrActivityDocumentationRTF = SerializationHelper.Serialize(m_oCom.InvokeObject("ActivityDocumentationGetRtf", new object[] { piPngId, piVersionId, piActId, LanguageId, Type.Missing }));

                lstrActivityDocumentationHTML = SerializationHelper.Serialize(m_oCom.InvokeObject("ActivityDocumentationGetRtf", new object[] { piPngId, piVersionId, piActId, LanguageId, Type.Missing }));
            }
            else if (LanguageId.ToLower() == "spanish")
            {
                lstrActivityDocumentationRTF = SerializationHelper.Serialize(m_oCom.InvokeObject("ActivityDocumentationGetRtf", new object[] { piPngId, piVersionId, piActId, LanguageId, Type.Missing }));
            }
            else
            {
                //Ingles
                lstrActivityDocumentationHTML= SerializationHelper.Serialize(m_oCom.InvokeObject("ActivityDocumentationGetRtf", new object[] { piPngId, piVersionId, piActId, LanguageId, Type.Missing }));
            }

            #region Obtener el procesos
            //Obtener el procesos
            string lstrBusinessProcess = string.Empty;
            // With no LanguageId the process description is not fetched, so the translator
            // receives an empty string for the BP name.
            if (!string.IsNullOrEmpty(LanguageId))
            {
                lstrBusinessProcess = SerializationHelper.Serialize(m_oCom.InvokeObject(@"BusinessProcessGetDescription", new object[] { piPngId, piVersionId, LanguageId, Type.Missing }));
            }
            #endregion

            #region Obtener los perfiles asignados a la actividad
            //Obtener los perfiles asignados a la actividad
            string lstrActivityAssignedProfilesUsers = string.Empty;
            // Profiles come from the trace object, not m_oCom, as one string that
            // TranslateActivityProfiles parses.
            lstrActivityAssignedProfilesUsers= m_oComTrace.InvokeString(@"ActivityAssignedProfilesUsersGet", new object[] { piPngId, piVersionId, piActId });
            #endregion

            #region Crear actividad
            // Description is translated from the activity row for the current language; the other
            // members start empty and are replaced below.
            ActivityInfoBE oActivityInfoBE = new ActivityInfoBE()
            {
                ActId = piActId,
                Description = ActivityInfoTranslator.TranslateActivityDescription(dtActivity, LanguageId),
                Documentation = new List<LanguageBE>(),
                BpProperties = new ActivityBpPropertiesBE(),
                Profiles = new List<ActivityProfileBE>()
            };
            #endregion

            #region Activity Documentation
            List<LanguageBE> oLanguages = new List<LanguageBE>();
            // The translator's list replaces the empty one created just above.
            oLanguages = ActivityInfoTranslator.TranslateActivityDocumentation(lstrActivityDocumentationRTF, lstrActivityDocumentationHTML);
            oActivityInfoBE.Documentation = oLanguages;
            #endregion

            #region Activity Assigned Profiles
            List<ActivityProfileBE> lstrActivityProfiles = new List<ActivityProfileBE>();
            // The translator's list replaces the empty one created just above.
            lstrActivityProfiles = ActivityInfoTranslator.TranslateActivityProfiles(lstrActivityAssignedProfilesUsers);
            oActivityInfoBE.Profiles = lstrActivityProfiles;
            #endregion

            #region BpProperties

            // BpId is the process id as passed in; only the name comes from the serialized process
            // description.
            ActivityBpPropertiesBE oActBP = new ActivityBpPropertiesBE();
            oActBP.BpId = piPngId;
            oActBP.BpName = ActivityInfoTranslator.TranslateActivityBpProperties(lstrBusinessProcess);
            oActivityInfoBE.BpProperties = oActBP;
            #endregion

            // oActivityInfoBE keeps its own references to these objects, so clearing the locals
            // does not change the returned data.
            oLanguages = null;
            lstrActivityProfiles = null;
            oActBP = null;
            dtActivity = null;

            return oActivityInfoBE;
        }//GetActivityInfo

        #region Métodos privados
        /// <summary>
        /// Checks PngId, then VersionId, then ActId and throws on the first id below 1, so with
        /// PngId 0 and ActId 0 the message names only PngId. The id name is the argument of the
        /// localized InvalidParameter_Greater_0 text.
        /// </summary>
        private void ValidacionesGenerales(int piPngId, int piVersionId, int piActId)
        {
            if (piPngId < 1)
            {
                throw new InvalidParameterException(GetString("InvalidParameter_Greater_0", new string[] { "PngId" }));
            }

            if (piVersionId < 1)
            {
                throw new InvalidParameterException(GetString("InvalidParameter_Greater_0", new string[] { "VersionId" }));
            }

            if (piActId < 1)
            {
                throw new InvalidParameterException(GetString("InvalidParameter_Greater_0", new string[] { "ActId" }));
            }//if (piActId < 1)
        }//ValidacionesGenerales

        /// <summary>
        /// Only the row count is checked here; the columns read by the description translator are
        /// not.
        /// </summary>
        private void ValidacionesGenerales(DataTable poActivity)
        {
            if (poActivity.Rows.Count == 0)
            {
                throw new ActivityNotExistsException(GetString("ActivityNotExists"));
            }//if (poActivity.Rows.Count == 0)
        }//ValidacionesGenerales
        #endregion
    }
}
