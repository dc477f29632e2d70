namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.Caching;

    /// <summary>
    /// Describes how an entity is stored in the cache.
    /// </summary>
    internal interface IEntityCacheItem
    {
        /// <summary> Gets or sets how long the entity is kept in the cache. </summary>
        TimeSpan EntityCacheDuration {get;set;}

        /// <summary> Gets or sets the priority of the cached entity. </summary>
        CacheItemPriority EntityCacheItemPriority {get;set;}

        /// <summary> Gets or sets the expiration policy of the cached entity. </summary>
        ICacheItemExpiration EntityCacheItemExpiration {get;set;}

        /// <summary> Gets or sets the action invoked when the cached entity is removed. </summary>
        ICacheItemRefreshAction EntityCacheItemRefreshAction {get;set;}
    }
}
