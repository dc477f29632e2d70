/*
 * Token-checked entry points for the restricted interface. Each method rejects a null or empty
 * Token with InvalidParameterException. It then loads the package with PackageGetOne, passing the
 * token and keyed by SecureTrxID when that has a value or by TrxID otherwise; attribute values go
 * through a short-lived cache first. The package goes to the shared underscore-prefixed workers of
 * the class. The activity-end, delete, lock and state-change methods first reset the instance-wide
 * LanguageId from the default language, while the attribute and cancel methods use the LanguageId
 * the instance already holds.
 */
namespace ServiceInterface.TorvaTra.ServiceImplementation
{
    using System;
    using System.Runtime.Caching;
    using BusinessEntities.BusinessProcess.Function;
    using BusinessLogic.BusinessProcess;
    using BusinessLogic.BusinessProcess.Factories;
    using BusinessLogic.Common.Exceptions;
    using BusinessLogic.TorvaTra;
    using BusinessLogic.TorvaTra.Factories;
    using InstanceFactory = BusinessLogic.TorvaTra.Factories.InstanceFactory;
    using BusinessLogic.TorvaTra.Interfaces;
    using MessageContracts;
    using ServiceInterface.TorvaTra.ServiceContracts;

    /// <summary>
    /// Implementacion de servicio restringido.
    /// </summary>
    public partial class TorvaTraService
    {
        /// <summary>
        /// The request itself goes to _ActivityEnd as an ActivityEndRequest. Because it is a token
        /// request, _ActivityEnd deletes the package by SecureTrxID when that has a value and by
        /// TrxID otherwise.
        /// </summary>
        private ActivityEndResponse ActivityEndToken(ActivityEndTokenRequest poRequest)
        {
            if (string.IsNullOrEmpty(poRequest.Token))
            {
                throw new InvalidParameterException("El token es requerido.");
            }

            // LanguageId is set before PackageCOMFactory.Create and before the worker runs,
            // because _ActivityEnd copies this same instance field onto its IInstance object.
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBL loPkgBL = PackageCOMFactory.Create(this.LanguageId);

            var loPgkBE = poRequest.SecureTrxID.HasValue ? loPkgBL.PackageGetOne(poRequest.SecureTrxID.Value, poRequest.Token) : loPkgBL.PackageGetOne(poRequest.TrxID, poRequest.Token);
            
            return this._ActivityEnd(poRequest, loPgkBE);

        }

        /// <summary>
        /// The token-keyed lookup runs before _InstanceDelOne, so anything PackageGetOne throws
        /// ends the request before the delete by InsId happens.
        /// </summary>
        private InstanceDelOneResponse InstanceDelOneToken(InstanceDelOneTokenRequest poRequest)
        {
            if (string.IsNullOrEmpty(poRequest.Token))
            {
                throw new InvalidParameterException("El token es requerido.");
            }

            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBL loPkgBL = PackageCOMFactory.Create(this.LanguageId);

            if (poRequest.SecureTrxID.HasValue)
            {
                loPkgBL.PackageGetOne(poRequest.SecureTrxID.Value, poRequest.Token);
            }
            else 
            {
                loPkgBL.PackageGetOne(poRequest.TrxID, poRequest.Token);                
            }

            return this._InstanceDelOne(poRequest);

        }

        /// <summary>
        /// Here the loaded package is passed on, because _InstanceLockUnLock takes OrgId, UoId and
        /// PrfId from the package rather than from the request.
        /// </summary>
        private InstanceLockUnLockResponse InstanceLockUnLockToken(InstanceLockUnLockTokenRequest poRequest)
        {
            if (string.IsNullOrEmpty(poRequest.Token))
            {
                throw new InvalidParameterException("El token es requerido.");
            }

            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBL loPkgBL = PackageCOMFactory.Create(this.LanguageId);
            PackageBE loPkgBE;

            if (poRequest.SecureTrxID.HasValue)
            {
                loPkgBE = loPkgBL.PackageGetOne(poRequest.SecureTrxID.Value, poRequest.Token);
            }
            else
            {
                loPkgBE = loPkgBL.PackageGetOne(poRequest.TrxID, poRequest.Token);
            }

            return this._InstanceLockUnLock(poRequest, loPkgBE);
        }

        /// <summary>
        /// The token lookup comes before the state change, and any exception from it stops the
        /// request. _InstanceStateChangeOne itself takes every value from the request.
        /// </summary>
        private InstanceStateChangeOneResponse InstanceStateChangeOneToken(InstanceStateChangeOneTokenRequest poRequest)
        {
            if (string.IsNullOrEmpty(poRequest.Token))
            {
                throw new InvalidParameterException("El token es requerido.");
            }

            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBL loPkgBL = PackageCOMFactory.Create(this.LanguageId);

            if (poRequest.SecureTrxID.HasValue)
            {
                loPkgBL.PackageGetOne(poRequest.SecureTrxID.Value, poRequest.Token);
            }
            else
            {
                loPkgBL.PackageGetOne(poRequest.TrxID, poRequest.Token);                
            }

            return this._InstanceStateChangeOne(poRequest);
           
        }

        private AttributeGetValueResponse AttributeGetValueToken(AttributeGetValueTokenRequest poRequest)
        {
            if (string.IsNullOrEmpty(poRequest.Token))
            {
                throw new InvalidParameterException("El token es requerido.");
            }

            // Packages are cached in the process-wide MemoryCache.Default for 10 seconds, keyed by
            // id and token joined with a pipe. For example, SecureTrxID 42 with token abc gives
            // the key 42|abc, so the same id with a different token misses the cache and goes back
            // to PackageGetOne.
            ObjectCache cache = MemoryCache.Default;
            PackageBE loPkgBE = null;
            if (poRequest.SecureTrxID.HasValue)
            {
                loPkgBE = (PackageBE)cache[poRequest.SecureTrxID.ToString() + "|" + poRequest.Token];

                if (loPkgBE == null)
                {
                    loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.SecureTrxID.Value, poRequest.Token);
                    // MemoryCache.Set throws ArgumentNullException for a null value, so a null
                    // package from PackageGetOne would fail here rather than be cached.
                    cache.Set(poRequest.SecureTrxID.ToString() + "|" + poRequest.Token, loPkgBE, new CacheItemPolicy() { AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddSeconds(10)) });
                }
            }
            else
            {
                // Without SecureTrxID the key has the same id|token form built from TrxID. The
                // untokened AttributeGetValue keys by the bare id, with no pipe or token part.
                loPkgBE = (PackageBE)cache[poRequest.TrxID.ToString() + "|" + poRequest.Token];

                if (loPkgBE == null)
                {
                    loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID, poRequest.Token);
                    cache.Set(poRequest.TrxID.ToString() + "|" + poRequest.Token, loPkgBE, new CacheItemPolicy() { AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddSeconds(10)) });
                }
            }

            return this._AttributeGetValue(poRequest, loPkgBE);
           
        }

        private AttributeGetContentTypeResponse AttributeGetContentTypeToken(AttributeGetContentTypeTokenRequest poRequest)
        {
            if (string.IsNullOrEmpty(poRequest.Token))
            {
                throw new InvalidParameterException("El token es requerido.");
            }

            // This method resolves no default language, so PackageBL is built with whatever
            // LanguageId the instance currently holds.
            PackageBL loPkgBL = PackageCOMFactory.Create(this.LanguageId);
            PackageBE loPkgBE = poRequest.SecureTrxID.HasValue ? loPkgBL.PackageGetOne(poRequest.SecureTrxID.Value, poRequest.Token) : loPkgBL.PackageGetOne(poRequest.TrxID, poRequest.Token);

            return this._AttributeGetContentType(poRequest, loPkgBE);
        }

        private AttributeGetValueExtendedResponse AttributeGetValueExtendedToken(AttributeGetValueExtendedTokenRequest poRequest)
        {
            if (string.IsNullOrEmpty(poRequest.Token))
            {
                throw new InvalidParameterException("El token es requerido.");
            }

            PackageBL loPkgBL = PackageCOMFactory.Create(this.LanguageId);
            PackageBE loPkgBE = poRequest.SecureTrxID.HasValue ? loPkgBL.PackageGetOne(poRequest.SecureTrxID.Value, poRequest.Token) : loPkgBL.PackageGetOne(poRequest.TrxID, poRequest.Token);

            return this._AttributeGetValueExtended(poRequest, loPkgBE);
        }

        /// <summary>
        /// When the package records an instance (InsId above zero), that instance is unlocked with
        /// the package's own ids and user. The package is then deleted by the same id and token
        /// that loaded it. The only return path sets Result to true.
        /// </summary>
        private ActivityCancelResponse ActivityCancelToken(ActivityCancelTokenRequest poRequest)
        {
            if (string.IsNullOrEmpty(poRequest.Token))
            {
                throw new InvalidParameterException("El token es requerido.");
            }

            PackageBL loPkgBL = PackageCOMFactory.Create(this.LanguageId);
            PackageBE loPkgBE = poRequest.SecureTrxID.HasValue ? loPkgBL.PackageGetOne(poRequest.SecureTrxID.Value, poRequest.Token) : loPkgBL.PackageGetOne(poRequest.TrxID, poRequest.Token);

            if (loPkgBE.InsId > 0)
            {
                IInstance loInstanceBL = InstanceFactory.Create();
                loInstanceBL.LanguageId = this.LanguageId;
                // The false argument is the lock flag, so this call releases the lock. Unlocking
                // before PackageDelOne means that an exception here leaves the package in place.
                loInstanceBL.InstanceLockUnLock(loPkgBE.PngId, loPkgBE.VersionId, loPkgBE.SubProId, loPkgBE.ActId, loPkgBE.InsId, false, loPkgBE.UsrId, loPkgBE.OrgId, loPkgBE.UoId, loPkgBE.PrfId);
            }

            if (poRequest.SecureTrxID.HasValue)
            {
                loPkgBL.PackageDelOne(poRequest.SecureTrxID.Value, poRequest.Token);
            }
            else
            {
                loPkgBL.PackageDelOne(poRequest.TrxID, poRequest.Token);
            }

            ActivityCancelResponse response = new ActivityCancelResponse();
            response.Result = true;
            return response;
        }
    }
}
