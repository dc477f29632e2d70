/*
 * Creates workflow packages through the engine after permission checks, and reads, token-checks
 * and deletes packages stored by numeric transaction id or by Guid. GetNewTrxId and
 * GetNewTrxIdSecure share one implementation that validates the arguments, checks the profile's
 * rights through ProfileBL, checks that the profile is assigned to the activity, then asks the
 * engine for a plain or secure package, locking the instance afterwards when blocking is
 * requested. Stored packages keep their instance definition as UTF-16 bytes in the InstDefinition
 * column, which the readers decode into a PackageBE, an InstDefinition or XML text. A package's
 * token is bound by the first token-bearing read or delete that finds it empty; later calls
 * presenting a token must match it.
 */
using System;
using System.Xml.Serialization;
using BusinessLogic.Common;
using ResourceAccess.Common;
using BusinessEntities.BusinessProcess.Function;
using BusinessLogic.BusinessProcess.XmlTranslators;
using System.Text;
using System.Data;
using BusinessLogic.BusinessProcess.Exceptions;
using BusinessLogic.Common.Exceptions;
using BusinessEntities.Common;
using BusinessLogic.Common.Helpers;
using JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik;

namespace BusinessLogic.BusinessProcess
{
	public class PackageBL : BaseBL
	{
		#region Atributos
		IInterfazCOM m_oProfileRightsCOM;
		IInterfazCOM m_oBPInterfazCOM;
		/// <summary>
		/// Supplies the rights checks, EjecFnc and Lock, made before any package is created.
		/// </summary>
		BusinessLogic.Common.ProfileBL m_oProfileBL;
		InstanceInfoBL m_oIntanceInfoBL;
        #endregion

        #region Constructor

        /// <summary>
        /// Leaves the profile logic and components null; the package-creating methods need the
        /// other constructor, while readers, deletes and GetTrxId use the static data-access class
        /// only.
        /// </summary>
        public PackageBL() : base()
		{
        }

        public PackageBL(string pszLanguageId
				, IInterfazCOM pProfileCOM
				, IInterfazCOM pBPInterfaceCOM
				, BusinessLogic.Common.ProfileBL poProfileBL
				, InstanceInfoBL poIntanceInfoBL): base(pszLanguageId)
		{
			this.m_oProfileRightsCOM = pProfileCOM;
			this.m_oBPInterfazCOM = pBPInterfaceCOM;
			this.m_oProfileBL = poProfileBL;
			this.m_oIntanceInfoBL = poIntanceInfoBL;
        }
        #endregion
        #region Metodos 

        #region GetNewTrxId

        /// <summary>
        /// Inicia una lógica del workflow
        /// </summary>
        public long GetNewTrxId(string pszOrgId
				, string pszUoId
                , string pszPrfId
				, string pszUserId
				, long plPngId
				, long plVerId
				, long plSubProId
				, long plActId
				, long plInsId
				, long plFuncId
				, long plPkgId
                , string pszLangId
                , bool pBlocked)
        {
			// pbSecure false makes the implementation call PkgCreateOne, whose result is cast to
			// long here.
			return (long)GetNewTrxIdImpl(pszOrgId,
				pszUoId, pszPrfId, pszUserId, plPngId, plVerId, plSubProId, plActId, plInsId, plFuncId, plPkgId, pszLangId, pBlocked, false);
		}

		public Guid? GetNewTrxIdSecure(string pszOrgId
				, string pszUoId
                , string pszPrfId
				, string pszUserId
				, long plPngId
				, long plVerId
				, long plSubProId
				, long plActId
				, long plInsId
				, long plFuncId
				, long plPkgId
                , string pszLangId
				, bool pBlocked)
		{
			// pbSecure true selects PkgCreateOneSecure, whose result is cast to a nullable Guid.
			return (Guid?)GetNewTrxIdImpl(pszOrgId,
				pszUoId, pszPrfId, pszUserId, plPngId, plVerId, plSubProId, plActId, plInsId, plFuncId, plPkgId, pszLangId, pBlocked, true);
		}

		private object GetNewTrxIdImpl(string pszOrgId
				, string pszUoId
                , string pszPrfId
				, string pszUserId
				, long plPngId
				, long plVerId
				, long plSubProId
				, long plActId
				, long plInsId
				, long plFuncId
				, long plPkgId
                , string pszLangId
                , bool pBlocked
			, bool pbSecure)
        {
			//Validaciones
			this.ValidacionParametros(pszOrgId, pszUoId, pszPrfId, pszUserId, pszLangId, plPngId, plVerId, plSubProId, plActId, plFuncId, plPkgId);

			// Every path that does not set this throws, so a returned value always comes from one
			// of the engine calls.
			object objResult = null;
			//Checkeamos que el Perfil tenga derecho a a ejecutar la actividad
			if (this.m_oProfileBL.ProfileGetRight(pszPrfId, "BPW", "EjecFnc"))
			{
				// An activity of 0 or below skips the assignment check; ValidacionParametros does
				// not reject such activity ids.
				if (plActId > 0 )
				{
				DataTable dtProfilesAssignedToActivity = m_oBPInterfazCOM.InvokeDataTable("ActivityAssignedProfilesGetRs", plPngId, plVerId, plActId);
				// Quotes in the profile id are doubled for the DataTable filter expression.
				// Example: O'Neil becomes PrfId = 'O''Neil'. A null table counts as not assigned.
				if (dtProfilesAssignedToActivity == null || dtProfilesAssignedToActivity.Select(string.Format("PrfId = '{0}'", pszPrfId.Replace("'", "''"))).Length == 0)
				{
					throw new BusinessLogic.BusinessProcess.Exceptions.ActivityNotAssignedException(base.GetString("ActivityNotAssigned"));
				}
					}
				// The engine is created here rather than injected, so each call gets its own
				// instance.
				JALREVIK.BPMSuite.Common.LantaNix.Engine oEngine = new JALREVIK.BPMSuite.Common.LantaNix.Engine();

				// Blocking needs the Lock right on top of EjecFnc; without it nothing is created.
				if (pBlocked)
				{
					//Checkeamos que el Perfil tenga derecho a bloquear una instancia
					if (this.m_oProfileBL.ProfileGetRight(pszPrfId, "BPW", "Lock"))
					{
						if (pbSecure)
						{
							objResult = oEngine.PkgCreateOneSecure(pszOrgId,
								pszUoId,
                                pszPrfId,
								pszUserId,
								plPngId,
								plVerId,
								plSubProId,
								plActId,
								plInsId,
								plFuncId,
								plPkgId,
								pszLangId, string.Empty);
						}
						else
						{
							objResult = oEngine.PkgCreateOne(pszOrgId,
								pszUoId,
                                pszPrfId,
								pszUserId,
								plPngId,
								plVerId,
								plSubProId,
								plActId,
								plInsId,
								plFuncId,
								plPkgId,
								pszLangId, string.Empty);
						}


						// Locking follows package creation; the requesting user is passed both as
						// lock owner and as user, and the trailing argument is null.
						new JALREVIK.BPMSuite.Common.BPInterface.Instances().InstanceLockUnLock(true
												, pszUserId
												, pszOrgId
												, pszUoId
												, pszPrfId
												, pszUserId
												, plPngId
												, plVerId
												, plSubProId
												, plActId
												, plInsId, null);
					}
					else
					{
						throw new BusinessLogic.Common.Exceptions.PermissionDeniedException(base.GetString("PermissionDenied_LockInstances"));
					}
				}
				else
				{
					//Creamos el Package
					if (pbSecure)
					{
						objResult = oEngine.PkgCreateOneSecure(pszOrgId,
							pszUoId,
                            pszPrfId,
							pszUserId,
							plPngId,
							plVerId,
							plSubProId,
            	plActId,
							plInsId,
							plFuncId,
							plPkgId,
							pszLangId, string.Empty);
					}
					else
					{
						objResult = oEngine.PkgCreateOne(pszOrgId,
							pszUoId,
                            pszPrfId,
							pszUserId,
							plPngId,
							plVerId,
							plSubProId,
							plActId,
							plInsId,
							plFuncId,
							plPkgId,
							pszLangId, string.Empty);
					}
				}
			}
			else
			{
				throw new BusinessLogic.Common.Exceptions.PermissionDeniedException(base.GetString("PermissionDenied_ExecuteFunction"));
			}
			return objResult;
        }

        #endregion

        #region GetInstDefinition

        public InstDefinition GetInstDefinition(long plTrxId)
        {
            InstDefinition result = null;

            string strInstDefinition = string.Empty;

            DataSet dsPackage = ResourceAccess.BusinessProcess.PackageDAC.USP_BprPackageRepository_GetByTrxId(plTrxId);
            if (dsPackage != null && dsPackage.Tables.Count > 0 && dsPackage.Tables[0].Rows.Count > 0)
            {
                byte[] instDefinition = dsPackage.Tables[0].Rows[0]["InstDefinition"] as byte[];
                // A DBNull column also yields null through the as cast, so a stored row without a
                // definition gives a null result.
                if (instDefinition != null)
                {
                    result = MessagesHelper<InstDefinition>.GetDefinition(instDefinition);
                }
            }
            else
            {
                // No row means the id is unknown.
                throw new TrxIdNotFoundException("TrxIdNotFound");
            }

            return result;
        }
        public void PackageDelOne(long pTrxId, string token = null)
        {
            // Without a token the package is deleted with no check.
            if (!string.IsNullOrEmpty(token))
            {
                var ds = ResourceAccess.BusinessProcess.PackageDAC.USP_BprPackageRepository_GetByTrxId(pTrxId);
                // Deletion below still runs when no row is found.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    var drPkg = ds.Tables[0].Rows[0];

                    // A token mismatch throws here, so the delete is not reached; a package with
                    // no stored token gets this token recorded first and is then deleted.
                    VerificarToken(pTrxId, null, token, drPkg);
                }
            }
            ResourceAccess.BusinessProcess.PackageDAC.PackageDelOne( pTrxId);
        }
        /// <summary>
        /// Same flow as the numeric overload, but the package is found by Guid.
        /// </summary>
        public void PackageDelOne(Guid pTrxId, string token = null)
        {
            if (!string.IsNullOrEmpty(token))
            {
                var ds = ResourceAccess.BusinessProcess.PackageDAC.USP_BprPackageRepository_GetByGuid(pTrxId);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    var drPkg = ds.Tables[0].Rows[0];

                    VerificarToken(null, pTrxId, token, drPkg);
                }
            }
            ResourceAccess.BusinessProcess.PackageDAC.PackageDelOne(pTrxId);
        }

        public string GetInstDefinitionXml(long plTrxId)
        {
            string result = string.Empty;


            byte[] instDefinition;
            

            // Unlike GetInstDefinition, a missing row or null definition yields an empty string
            // instead of an exception or null.
            DataSet dsPackage = ResourceAccess.BusinessProcess.PackageDAC.USP_BprPackageRepository_GetByTrxId(plTrxId);
            if (dsPackage != null && dsPackage.Tables.Count > 0 && dsPackage.Tables[0].Rows.Count > 0)
            {
                instDefinition = dsPackage.Tables[0].Rows[0]["InstDefinition"] as byte[];

                if (instDefinition != null)
                {
                    // Encoding.Unicode is UTF-16 little-endian, the same decoding the other
                    // readers apply to this column.
                    return Encoding.Unicode.GetString(instDefinition);
                }
            }

            return result;
        }
        #endregion

        #region PackageGetOne

        /// <summary>
        /// Se obtiene el Package
        /// </summary>
        public PackageBE PackageGetOne(long plTrxId, string token = null)
		{
			byte[] instDefinition;
			DataSet dsPackage = ResourceAccess.BusinessProcess.PackageDAC.USP_BprPackageRepository_GetByTrxId(
				plTrxId
			);

            string strInstDefinition = string.Empty;

			// Stays an empty PackageBE when the row has no definition.
			PackageBE result = new PackageBE();
			if (dsPackage != null && dsPackage.Tables.Count > 0 && dsPackage.Tables[0].Rows.Count > 0)
            {
                DataRow drPkg = dsPackage.Tables[0].Rows[0];

                // The token is checked before the definition is decoded, so a mismatch returns
                // nothing.
                VerificarToken(plTrxId, null, token, drPkg);

                instDefinition = drPkg["InstDefinition"] as byte[];
				if (instDefinition != null)
				{
					result = XmlTranslators.PackageTranslator.TranslateInsDefToPackageBE(Encoding.Unicode.GetString(instDefinition));
				}
			}
			else
			{
				throw new TrxIdNotFoundException("TrxIdNotFound");
			}

			return result;
		}

        /// <summary>
        /// plTrxId and pUnGuid identify the package for the token update; callers pass one and
        /// leave the other null.
        /// </summary>
        private static void VerificarToken(long? plTrxId, Guid? pUnGuid, string token, DataRow drPkg)
        {
            // A null or empty token skips all checks, so the read or delete goes ahead unchecked.
            if (!string.IsNullOrEmpty(token))
            {
                if (drPkg["token"] != DBNull.Value)
                {
                    // Comparison is exact ordinal string equality. Example: stored abc and
                    // received ABC throw.
                    if (drPkg["token"].ToString() != token)
                    {
                        throw new InvalidTokenException("El token recibido no coincide con el asignado al package.");
                    }

                }
                else
                {
                    // The first call carrying a token binds it to the package; later calls with a
                    // different token fail at the comparison above.
                    ResourceAccess.BusinessProcess.PackageDAC.UpdateToken(plTrxId, pUnGuid, token);
                }
            }
        }

        /// <summary>
        /// Guid counterpart of PackageGetOne, with the same token rule and the same exception when
        /// no row exists.
        /// </summary>
        public PackageBE PackageGetOne(Guid pTrxId, string token = null)
        {
            byte[] instDefinition;
            DataSet dsPackage = ResourceAccess.BusinessProcess.PackageDAC.USP_BprPackageRepository_GetByGuid(
                    pTrxId
                );

            string strInstDefinition = string.Empty;

            PackageBE result = new PackageBE();

            if (dsPackage != null && dsPackage.Tables.Count > 0 && dsPackage.Tables[0].Rows.Count > 0)
            {
                DataRow drPkg = dsPackage.Tables[0].Rows[0];

                VerificarToken(null, pTrxId, token, drPkg);

                instDefinition = drPkg["InstDefinition"] as byte[];
                if (instDefinition != null)
                {
                    result = XmlTranslators.PackageTranslator.TranslateInsDefToPackageBE(Encoding.Unicode.GetString(instDefinition));
                }
            }
            else
            {
                throw new TrxIdNotFoundException("TrxIdNotFound");
            }

            return result;
        }
        #endregion

        #endregion

        #region Validacion

        /// <summary>
        /// Validaciones Generales
        /// </summary>
        private void ValidacionParametros(string pszOrgId
				, string pszUoId
				, string pszPrfId
				, string pszUserId
				, string pszLangId
				, long plPngId
				, long plVerId
				, long plSubProId
				, long plActId
				, long plFuncId
				, long plPkgId)
        {
            // Only the string ids and the process, version, function and package ids are checked;
            // sub-process, activity and instance ids are taken as given.
            if (string.IsNullOrEmpty(pszOrgId))
            {
                throw new InvalidParameterException(base.GetString("InvalidParameter", "OrgId"));
            }
            if (string.IsNullOrEmpty(pszUoId))
            {
                throw new InvalidParameterException(base.GetString("InvalidParameter", "UoId"));
            }
            if (string.IsNullOrEmpty(pszPrfId))
            {
                throw new InvalidParameterException(base.GetString("InvalidParameter", "ProfId"));
            }
            if (string.IsNullOrEmpty(pszUserId))
            {
                throw new InvalidParameterException(base.GetString("InvalidParameter", "UserId"));
            }
            if (string.IsNullOrEmpty(pszLangId))
            {
                throw new InvalidParameterException(base.GetString("InvalidParameter", "LanguageId"));
            }
            // Numeric ids must be strictly positive, so 0 is rejected.
            if (plPngId <= 0)
            {
                throw new InvalidParameterException(base.GetString("InvalidParameter_Greater_0", "PngId"));
            }
            if (plVerId <= 0)
            {
                throw new InvalidParameterException(base.GetString("InvalidParameter_Greater_0", "VersionId"));
            }
            if (plFuncId <= 0)
            {
                throw new InvalidParameterException(base.GetString("InvalidParameter_Greater_0", "FuncId"));
            }
            if (plPkgId <= 0)
            {
                throw new InvalidParameterException(base.GetString("InvalidParameter_Greater_0", "PkgId"));
            }
        }

        #endregion

        #region GetTrxId

        public long GetTrxId(string pszUsrId)
        {
            // Passes the user id straight to the data-access class.
            return ResourceAccess.BusinessProcess.PackageDAC.GetTrxId(pszUsrId);
        }

        #endregion

    }
}
