using System;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
    /// <summary> Whether a deep load takes the listed child types or all but them. </summary>
    public enum DeepLoadType
    {
        IncludeChildren,
        ExcludeChildren
    }

    /// <summary> Whether a deep save takes the listed child types or all but them. </summary>
    public enum DeepSaveType
    {
        IncludeChildren,
        ExcludeChildren
    }

    /// <summary> The state of one deep load or save, handed down its recursive calls. </summary>
    public class DeepSession
    {
    }

    /// <summary> A child collection property of an entity, named by the entity's child-type enum. </summary>
    public interface IChildEntityProperty
    {
        Enum ChildEntityType { get; }
    }

    /// <summary> Raised before and after each command a provider runs. </summary>
    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    /// <summary>
    /// What every table provider offers: get, find, insert, update, delete and save, the overloads
    /// without a transaction going to the ones with one.
    /// </summary>
    public abstract class EntityProviderBaseCore<Entity, EntityKey>
        where Entity : IEntityId<EntityKey>, new()
        where EntityKey : IEntityKey, new()
    {
        public event CommandEventHandler DataRequesting;
        public event CommandEventHandler DataRequested;

        protected virtual void OnDataRequesting(CommandEventArgs e)
        {
            if (DataRequesting != null) DataRequesting(this, e);
        }

        protected virtual void OnDataRequested(CommandEventArgs e)
        {
            if (DataRequested != null) DataRequested(this, e);
        }

        #region Abstract members (the SqlClient providers)
        public abstract Entity Get(TransactionManager transactionManager, EntityKey key, int start, int pageLength);
        public abstract bool Delete(TransactionManager transactionManager, EntityKey key);
        public abstract bool Insert(TransactionManager transactionManager, Entity entity);
        public abstract bool Update(TransactionManager transactionManager, Entity entity);
        public abstract TList<Entity> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count);
        public abstract TList<Entity> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count);
        public abstract TList<Entity> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count);
        public abstract TList<Entity> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count);
        public abstract void BulkInsert(TransactionManager transactionManager, TList<Entity> entities);
        internal abstract void DeepLoad(TransactionManager transactionManager, Entity entity, bool deep, DeepLoadType deepLoadType, Type[] childTypes, DeepSession innerList);
        internal abstract bool DeepSave(TransactionManager transactionManager, Entity entity, DeepSaveType deepSaveType, Type[] childTypes, DeepSession innerList);
        #endregion

        #region Find / Insert / Update / Delete / Save
        public TList<Entity> Find(IFilterParameterCollection parameters) { int count; return Find(null, parameters, null, 0, int.MaxValue, out count); }
        public bool Insert(Entity entity) { return Insert(null, entity); }
        public bool Update(Entity entity) { return Update(null, entity); }

        public bool Delete(TransactionManager transactionManager, Entity entity)
        {
            return Delete(transactionManager, entity.EntityId);
        }

        public Entity Save(Entity entity) { return Save(null, entity); }

        /// <summary> Inserts an Added entity, updates a Changed one, deletes a Deleted one; an Unchanged one is left alone. </summary>
        public virtual Entity Save(TransactionManager transactionManager, Entity entity)
        {
            if (entity == null)
                return entity;
            switch (entity.EntityState)
            {
                case EntityState.Added:
                    Insert(transactionManager, entity);
                    break;
                case EntityState.Changed:
                    Update(transactionManager, entity);
                    break;
                case EntityState.Deleted:
                    Delete(transactionManager, entity);
                    break;
            }
            return entity;
        }
        #endregion
    }

    /// <summary> The base class the generated per-table providers derive from. </summary>
    public abstract class EntityProviderBase<Entity, EntityKey> : EntityProviderBaseCore<Entity, EntityKey>
        where Entity : IEntityId<EntityKey>, new()
        where EntityKey : IEntityKey, new()
    {
    }

    /// <summary> Base of the providers of views (read-only lists); the project has no view provider. </summary>
    [Serializable]
    public abstract class EntityViewProviderBaseCore<Entity> where Entity : new()
    {
    }
}
