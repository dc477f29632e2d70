using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
	
using System.Runtime.Serialization;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	#region BprPackageRepositoryBase class
	/// <summary>
	///		Encapsulates the 'BprPackageRepository' table
	/// </summary>
	[Serializable, DataContract, CLSCompliant(true), DataObject]
	public abstract class BprPackageRepositoryBase : EntityBase, IBprPackageRepository, IEntityId<BprPackageRepositoryKey>, IEntity, ICloneable, IEditableObject, IComponent, IDisposable, INotifyPropertyChanged
	{
		#region Variable Declarations
		private BprPackageRepositoryBase.BprPackageRepositoryEntityData entityData;
		private BprPackageRepositoryBase.BprPackageRepositoryEntityData _originalData;
		private BprPackageRepositoryBase.BprPackageRepositoryEntityData backupData;
		private string entityTrackingKey;
		[NonSerialized]
		private TList<BprPackageRepository> parentCollection;
		private bool inTxn = false;
		//EntityId variable
		private BprPackageRepositoryKey _entityId;
		#endregion 
		private System.ComponentModel.ISite _site;
		private bool _deserializing = false;

        #region Events
         
        #region ColumnChanging / Changed Events
		/// <summary> ColumnChanging Event </summary>
		[field:NonSerialized]
		public event BprPackageRepositoryEventHandler ColumnChanging;
			
		/// <summary> ColumnChanged Event </summary>
		[field:NonSerialized]
		public event BprPackageRepositoryEventHandler ColumnChanged;
		#endregion
        #endregion

		#region Constructors
		/// <summary>
		///		Initializes a new instance of the BprPackageRepositoryBase class
		/// </summary>
		public BprPackageRepositoryBase()
		{
			entityData = new BprPackageRepositoryEntityData();
			backupData = null;
		}

		/// <summary>
		///		Initializes a new instance of the BprPackageRepositoryBase class
		/// </summary>
		public BprPackageRepositoryBase(int trxId, byte[] instDefinition, DateTime? trxDate)
		{
			entityData = new BprPackageRepositoryEntityData();
			backupData = null;
			this.TrxId = trxId;
			this.InstDefinition = instDefinition;
			this.TrxDate = trxDate;
		}

		/// <summary>
		///     Create an instance of the  BprPackageRepository with EVERY property
		///     initialized. This allows you to bypass the nullable issues that can appear
		///     when setting only required fields and then attempting to view a nullable field
		///     that was not explicitly set.
		/// </summary>
		public static BprPackageRepository CreateBprPackageRepository(int trxId, byte[] instDefinition, DateTime? trxDate)
		{
			return new BprPackageRepository
			{
				TrxId = trxId, InstDefinition = instDefinition, TrxDate = trxDate
			};
		}
		#endregion
		
		#region TrxId
		/// <summary>
		/// This Property is the primary key that is defined in underlying DataBase.
		/// This property represents the column 'TrxId' of the table 'BprPackageRepository'. 
		/// </summary>
		[Description(""), Bindable(true)]
		[DataMember(), DataObjectField(true, false, false)]
		public virtual int TrxId
		{
			get
			{
				return entityData.TrxId;
			}
			set
			{
				// check for change
				if (entityData.TrxId == value)
				{
					// no change, return without executing anything
					return;
				}

				this.OnColumnChanging(BprPackageRepositoryColumn.TrxId, entityData.TrxId );

				// set new value
				this.entityData.TrxId = value;
				//update the key
				EntityId.TrxId = value;
				
				// During deserialization, setters run against a fresh data container. Skipping the
				// state change keeps the serialized EntityState from being overwritten with
				// Changed.
				if(!this._deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}
				
				//fire the column changed event
				this.OnColumnChanged(BprPackageRepositoryColumn.TrxId, this.entityData.TrxId);
				
				//fire the notify propertychanged event
				this.OnPropertyChanged("TrxId");
			}
		}
			
		/// <summary>
		/// This Property is the primary key that is defined in underlying DataBase.
		/// This property represents the original value of the column 'TrxId' of the table 'BprPackageRepository'. 
		/// </summary>
		[Browsable(false), DataMember]
		public virtual int OriginalTrxId
		{
			get
			{
				return entityData.OriginalTrxId;
			}
			set
			{
				entityData.OriginalTrxId = value;
			}
		}
		
		#endregion

		#region InstDefinition
		/// <summary>
		/// This property represents the column 'InstDefinition' of the table 'BprPackageRepository'. 
		/// </summary>
		/// <remarks>
		/// This property can be null or empty.<br>
		/// </remarks>
		[XmlElement(IsNullable = true), Description(""), Bindable(true)]
		[DataMember(), DataObjectField(false, false, true)]
		public virtual byte[] InstDefinition
		{
			get
			{
				return entityData.InstDefinition;
			}
			set
			{
				// check for change
				if (entityData.InstDefinition == value)
				{
					// no change, return without executing anything
					return;
				}

				this.OnColumnChanging(BprPackageRepositoryColumn.InstDefinition, entityData.InstDefinition );

				// set new value
				this.entityData.InstDefinition = value;
				
				if(!this._deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}
				
				//fire the column changed event
				this.OnColumnChanged(BprPackageRepositoryColumn.InstDefinition, this.entityData.InstDefinition);
				
				//fire the notify propertychanged event
				this.OnPropertyChanged("InstDefinition");
			}
		}
			
		#endregion

		#region TrxDate
		/// <summary>
		/// This property represents the column 'TrxDate' of the table 'BprPackageRepository'. 
		/// </summary>
		/// <remarks>
		/// This property can be null or empty.<br>
		/// </remarks>
		[XmlElement(IsNullable = true), Description(""), Bindable(true)]
		[DataMember(), DataObjectField(false, false, true)]
		public virtual DateTime? TrxDate
		{
			get
			{
				return entityData.TrxDate;
			}
			set
			{
				// check for change
				if (entityData.TrxDate == value)
				{
					// no change, return without executing anything
					return;
				}

				this.OnColumnChanging(BprPackageRepositoryColumn.TrxDate, entityData.TrxDate );

				// set new value
				this.entityData.TrxDate = value;
				
				if(!this._deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}
				
				//fire the column changed event
				this.OnColumnChanged(BprPackageRepositoryColumn.TrxDate, this.entityData.TrxDate);
				
				//fire the notify propertychanged event
				this.OnPropertyChanged("TrxDate");
			}
		}
			
		#endregion

		
		#region Validation

		protected override void AddValidationRules()
		{
		}
		#endregion
		
		#region TableMetadata

		/// <summary>
		///		Returns the name of the underlying database table
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override string TableName
		{
			get
			{
				return "BprPackageRepository";
			}
		}

		/// <summary>
		///		Returns the available column names of the table
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override string[] TableColumns
		{
			get
			{
				return new string[] {
					"TrxId"
					,"InstDefinition"
					,"TrxDate"
					};
			}
		}

		#endregion

		/// <summary>
		/// Called when the row is being canceled to add new.
		/// </summary>
		[field:NonSerialized]
		public event CancelAddNewEventHandler CancelAddNew;
		
		/// <summary>
		/// A delegate which is used to handle
		///  [BprPackageRepositoryBase.CancelAddNew]
		/// event handler.
		/// </summary>
		public delegate void CancelAddNewEventHandler(object sender, EventArgs e);
			
		/// <summary>
		/// Raises the [BprPackageRepositoryBase.CancelAddNew] event.
		/// </summary>
		public void OnCancelAddNew() 
		{
			// When entity events are suppressed, CancelAddNew handlers are skipped.
			if (!SuppressEntityEvents)
			{
				CancelAddNewEventHandler handler = CancelAddNew;
						
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}
		
		#region IEditableObject members
		
		void IEditableObject.BeginEdit()
		{
			if (!inTxn)
			{
				// The snapshot is taken only on the first BeginEdit. Nested BeginEdit calls from
				// grids do not overwrite it, so CancelEdit always goes back to the state before
				// the edit started.
				this.backupData = entityData.Clone() as BprPackageRepositoryEntityData;
				inTxn = true;
			}
		}
		
		void IEditableObject.CancelEdit()
		{
			if (inTxn)
			{
				// This restores the snapshot taken in BeginEdit. A new row added through binding
				// that is cancelled is then removed from its list.
				this.entityData = this.backupData;
				this.backupData = null;
				this.inTxn = false;
				
				if (this.bindingIsNew)
				{
					if (this.parentCollection != null)
					{
						this.parentCollection.Remove((BprPackageRepository)this);
					}
				}				
			}
		}
		
		void IEditableObject.EndEdit()
		{
			if (inTxn)
			{
				this.backupData = null;
				// Only a dirty edit changes state. A new binding row becomes Added, and an
				// existing Unchanged row becomes Changed. In both cases the new-row flag is
				// cleared afterwards.
				if (this.IsDirty)
				{
					if (this.bindingIsNew)
					{
						this.EntityState = EntityState.Added;
						this.bindingIsNew = false;
					}
					else if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}
 				this.bindingIsNew = false;
				this.inTxn = false;
			}
		}		
		#endregion

		/// <summary>
		/// The ParentCollection associated with the entity. This will only
		/// be determined if the entity was loaded from a collection.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public override object ParentCollection
		{ 
			get
			{
				return this.parentCollection;
			}
			
			set
			{
				this.parentCollection = value as TList<BprPackageRepository>;
			}
		}

		private void OnEntityChanged()
		{
			// Collection change notices are held back during an edit transaction and while events
			// are suppressed. This keeps a grid from re-sorting rows in the middle of an edit.
			if(!SuppressEntityEvents && !inTxn && this.parentCollection != null)
			{
				this.parentCollection.EntityChanged(this as BprPackageRepository);
			}
		}
		
		#region Copy() methods
		/// <summary>
		///   Returns a shallow copy of the entity.
		///   <remarks>A Shallow copy of an entity is defined to be a new
		///   entity instance of the same type, with the same primitive
		///   property values, but having null property values for all
		///   references to other entities and collections</remarks>
		/// </summary>		
		/// <returns><see cref="BprPackageRepository"/></returns>
		public virtual BprPackageRepository Copy()
		{   
			//shallow copy entity
			BprPackageRepository copy = new BprPackageRepository();
			// Events are suppressed so that copying does not raise column events or send change
			// notices to a parent collection. EntityState is copied last because the setters above
			// would otherwise turn Unchanged into Changed.
			copy.SuppressEntityEvents = true;
			copy.TrxId = this.TrxId;
			copy.OriginalTrxId = this.OriginalTrxId;
			// The same array instance is shared with the copy, so changing its bytes affects both
			// entities.
			copy.InstDefinition = this.InstDefinition;
			copy.TrxDate = this.TrxDate;
			copy.EntityState = this.EntityState;
			copy.SuppressEntityEvents = false;
			return copy;
		}
		
		///<summary>
		///  Returns a shallow copy of the entity.
		///  <remarks>A Shallow copy of an entity is defined to be a new
		///  entity instance of the same type, with the same primitive
		///  property values, but having null property values for all
		///  references to other entities and collections</remarks>
		///</summary>
		///<returns>Object type of <see cref="BprPackageRepository"/></returns>
		public object Clone()
		{
			return this.Copy();
		}
		
		/// <summary>
		/// Create a clone of entity instance that can 
		/// be used to restore the original values.
		/// </summary>		
		/// <returns><see cref="BprPackageRepository"/>"/></returns>
		public static object MakeCopyOf(object x) 
		{ 
			if (x == null)
				return null;
				
			if (x is ICloneable)
				return ((ICloneable)x).Clone();

			throw new NotSupportedException("Object Does Not Implement the ICloneable Interface."); 
		}
		
		///<summary>
		///  Returns a Full Copy (Deep Copy) of the entity.
		///  <remarks>
		///  A new entity instance having different property values
		///  to that of the current instance as well as all referenced 
		///  entities and collections recursively.
		///  </remarks>
		///</summary>
		///<returns>Returns a completely isolated <see cref="BprPackageRepository"/></returns>
		public virtual BprPackageRepository DeepCopy()
		{
			return EntityHelper.Clone<BprPackageRepository>(this as BprPackageRepository);
		}

		#endregion
		
		#region Changed Members
		/// <summary>
		/// Method to bring the data back to the last AcceptChanges() call
		/// </summary>		
		public override void CancelChanges()
		{
			((IEditableObject)this).CancelEdit();
			if(this._originalData != null)
			{
				this.entityData = this._originalData.Clone() as BprPackageRepositoryEntityData;
			}
		}

		public override void AcceptChanges()
		{
			base.AcceptChanges();
			this._originalData = null;
			// The snapshot is a clone, so later edits to this entity do not change what
			// CancelChanges and HasDataChanged compare against.
			this._originalData = this.entityData.Clone() as BprPackageRepositoryEntityData;
		}

		///<summary>
		///Determines whether the specific column has been changed.
		///</summary>
		///<returns>
		///Returns a Boolean value indicating if the column was changed.
		///</returns>
		///<param name="column">Column to be checked for.</param>
		public bool IsPropertyChanged(BprPackageRepositoryColumn column)
		{
			switch(column)
			{
				case BprPackageRepositoryColumn.TrxId:
					// This needs a prior AcceptChanges; if _originalData is null, this throws a
					// NullReferenceException.
					return entityData.TrxId != this._originalData.TrxId;
				case BprPackageRepositoryColumn.InstDefinition:
					// This is a reference comparison, so assigning a new array with identical
					// bytes still counts as a change.
					return entityData.InstDefinition != this._originalData.InstDefinition;
				case BprPackageRepositoryColumn.TrxDate:
					return entityData.TrxDate != this._originalData.TrxDate;
				default:
					return false;
			}
		}
		
		///<summary>
		///Determines whether any property has been changed.
		///</summary>
		///<returns>
		///True if any property has been changed.
		///</returns>
		public bool HasDataChanged()
		{
			// As in IsPropertyChanged, this needs AcceptChanges to have run first so that
			// _originalData is set.
			return false
				|| this.entityData.TrxId != this._originalData.TrxId
				|| this.entityData.InstDefinition != this._originalData.InstDefinition
				|| this.entityData.TrxDate != this._originalData.TrxDate;
		}	
		#endregion
		
		#region Comparision Methods
		public override bool Equals(Object Object1)
		{
			if(Object1 is BprPackageRepositoryBase)
				return BprPackageRepositoryBase.Equals(this, (BprPackageRepositoryBase)Object1);
			else
				return false;
		}

        /// <summary>
        /// Gets the hash code for the primary key of the object.
        /// </summary>
        /// <remarks>
        /// Do not use this for simple objects. This is a good hash function for use with cached business objects.
        /// </remarks>
        /// <returns></returns>
		public override int GetHashCode()
		{
			// InstDefinition.ToString() gives the type name and not the contents, so any non-null
			// array adds the same hash term. The hash includes mutable columns, so it changes
			// whenever they change while the entity sits in a hashed collection.
			return this.TrxId.GetHashCode()^ ((this.InstDefinition == null) ? string.Empty : this.InstDefinition.ToString()).GetHashCode()^ (((this.TrxDate == null) ? string.Empty : this.TrxDate.ToString()).GetHashCode());
		}
		
		public virtual bool Equals(BprPackageRepositoryBase toObject)
		{
			if(toObject == null)
				return false;
			
			return BprPackageRepositoryBase.Equals(this, toObject);
		}
		
		public static bool Equals(BprPackageRepositoryBase Object1, BprPackageRepositoryBase Object2)
		{
			// both are null
			if(Object1 == null && Object2 == null)
				return true;
				
			// one or the other is null, but not both
			if((Object1 == null ^ Object2 == null))
				return false;

			bool equal = true;
			if (Object1.TrxId != Object2.TrxId)
			{
				equal = false;
			}
			if (Object1.InstDefinition != null && Object2.InstDefinition != null)
			{
				// Byte arrays are compared by reference, so two arrays with the same contents
				// count as different unless they are the same instance.
				if (Object1.InstDefinition != Object2.InstDefinition)
				{
					equal = false;
				}
			}
			else if (Object1.InstDefinition == null ^ Object2.InstDefinition == null)
			{
				equal = false;
			}
			if (Object1.TrxDate != null && Object2.TrxDate != null)
			{
				if (Object1.TrxDate != Object2.TrxDate)
				{
					equal = false;
				}
			}
			else if (Object1.TrxDate == null ^ Object2.TrxDate == null)
			{
				equal = false;
			}
			return equal;
		}
		#endregion
		
		#region IComponent Members

		/// <summary>
		/// Provides the site.  For internal use only.
		/// </summary>
		[XmlIgnore, SoapIgnore, Browsable(false)]
		public ISite Site
		{
			get
			{
				return this._site;
			}
			
			set
			{
				this._site = value;
				
			}
		}
		
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Event that is registered by the object that want to know when the entity is disposed.
		/// </summary>
		[field:NonSerialized]
		public event System.EventHandler Disposed;

		/// <summary>
		/// System.IDisposable is implemented to provide additional functionality.
		/// </summary>
		/// <remarks>
		/// Disposes the object and all children in the object graph.
		/// </remarks>
		public virtual void Dispose()
		{
			// dissociate associations
			this.parentCollection = null;		
				
			//invoke the external dispose function
			this.Dispose(true);

			// System.GC.SuppressFinalize(this)
			// to take this object off the finalization queue
			//  and prevent finalization code for this object
			//  from executing a second time.
			System.GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Internal dispose method that is called by BprPackageRepositoryBase.Dispose().
		/// The "Disposed" event can be subscribed to be notified of the BprPackageRepositoryBase object being disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// raise the disposed event
				EventHandler handler = this.Disposed;
				
				// Check to see if the handler is not null then raise the event.
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}
		#endregion
		
		#region IEntityId<BprPackageRepositoryKey> Members

		///<summary>
		/// The `EntityId` property is a strongly typed primary key value that is marked with this entity instance.
		///</summary>
		[XmlIgnore]
		public virtual BprPackageRepositoryKey EntityId
		{
			get
			{
				// if the key is null, then create a new one
				if(this._entityId == null)
				{
					this._entityId = new BprPackageRepositoryKey( this );
				}
					
				return this._entityId;
			}
			
			set
			{
				// An assigned key is bound back to this entity, so its TrxId setter writes through
				// from then on.
				if(value != null)
				{
					value.Entity = this;
				}
				this._entityId = value;
			}
		}
	
		#endregion


		/// <summary>
		/// Current state of this entity in relation to the underlying data store.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override EntityState EntityState
		{
			get
			{
				return entityData.EntityState;
			}
			
			set
			{
				entityData.EntityState = value;
			}
		}
		
		/// <summary>
		/// Gets the key that uniquely identifies this entity instance for entity tracking purposes.
		/// </summary>
		[XmlIgnore]
		public override string EntityTrackingKey
		{
			get
			{
				if (this.entityTrackingKey == null)
				{
					// The key is built once, for example "BprPackageRepository|42" when TrxId is
					// 42, and then cached. A later TrxId change does not update it.
					this.entityTrackingKey = new StringBuilder("BprPackageRepository")
					.Append("|").Append( this.TrxId.ToString() ).ToString();
				}
				return this.entityTrackingKey;
			}
			
			set
			{
				// A null value is ignored, so the cached key cannot be cleared through this
				// setter.
				if (value != null)
				{
					this.entityTrackingKey = value;
				}
			}
		}

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			// The placeholders are TrxId, then the definition, the date, a newline, and the
			// runtime type. A non-null array prints only its type name, not its bytes.
			return String.Format(CultureInfo.InvariantCulture, 
				"{4}{3}- TrxId: {0}{3}- InstDefinition: {1}{3}- TrxDate: {2}{3}",
				TrxId, ((InstDefinition == null) ? string.Empty : InstDefinition.ToString()), ((TrxDate == null) ? string.Empty : TrxDate.ToString()), Environment.NewLine, GetType());
		}

		/// <summary>
		///		Initializes the object before deserializing
		/// </summary>
		[OnDeserializing]
		private void Initialize_BeforeDeserializing(StreamingContext context)
		{
			// Setters can run before OnDeserialized, so this flag stops them from changing
			// EntityState. The data container is replaced because field initializers and
			// constructors do not run during deserialization.
			this._deserializing = true;
			
			entityData = new BprPackageRepositoryEntityData();
			backupData = null;
			
			//Add validation rules
			this.AddValidationRules();
		}

		/// <summary>
		///		Initializes the object after deserialization
		/// </summary>
		[OnDeserialized]
		private void Initialize_Deserialized(StreamingContext context)
		{
			this._deserializing = false;
		}

		#region Entity events
		#region OnColumnChanging events

		/// <summary>
		/// Raises the ColumnChanging event.
		/// </summary>
		/// <param name="column">BprPackageRepositoryColumn name as enum</param>
		public void OnColumnChanging(BprPackageRepositoryColumn column)
		{
			this.OnColumnChanging(column, null);
		}

		/// <summary>
		/// Raises the ColumnChanged event.
		/// </summary>
		/// <param name="column">BprPackageRepositoryColumn name as enum</param>
		public void OnColumnChanged(BprPackageRepositoryColumn column)
		{
			this.OnColumnChanged(column, null);
		}

		/// <summary>
		/// Raises the ColumnChanging event.
		/// </summary>
		/// <param name="column">BprPackageRepositoryColumn name as enum</param>
		/// <param name="value">Column value</param>
		public void OnColumnChanging(BprPackageRepositoryColumn column, object value)
		{
			// When the manager does not track changed entities, a tracked row that is not newly
			// Added is dropped from tracking before its first change. That stops a cached shared
			// instance from holding edited values. This runs even when entity events are
			// suppressed.
			if(this.IsEntityTracked && this.EntityState != EntityState.Added && !EntityManager.TrackChangedEntities)
			{
			    // The field is used directly and not the property, so this is null if
			    // EntityTrackingKey was never read.
			    EntityManager.StopTracking(this.entityTrackingKey);
			}
			
			if(!SuppressEntityEvents)
			{
				BprPackageRepositoryEventHandler handler = this.ColumnChanging;
				if(handler != null)
					handler(this, new BprPackageRepositoryEventArgs(column, value));
			}
		}
		#endregion
		
		#region OnColumnChanged
		/// <summary>
		/// Raises the ColumnChanged event.
		/// </summary>
		/// <param name="column">BprPackageRepositoryColumn name as enum</param>
		/// <param name="value">Column value</param>
		public void OnColumnChanged(BprPackageRepositoryColumn column, object value)
		{
			// Change notices to the parent collection are sent only while events are not
			// suppressed, and only after the ColumnChanged handlers have run.
			if(!SuppressEntityEvents)
			{
				BprPackageRepositoryEventHandler handler = this.ColumnChanged;
				if(handler != null)
					handler(this, new BprPackageRepositoryEventArgs(column, value));
					
				this.OnEntityChanged();
			}
		}
		#endregion
		#endregion
		
	
		#region BprPackageRepositoryEntityData class
		/// <summary>
		/// Strong Type data container class for the entity. Used for internal purpose.
		/// </summary>
		[Serializable(), EditorBrowsable(EditorBrowsableState.Never)]
		protected internal class BprPackageRepositoryEntityData : ICloneable
		{
			#region Data Properties

			public System.Int32 TrxId;
			public System.Int32 OriginalTrxId;
			public System.Byte[] InstDefinition;
			public System.Nullable<System.DateTime> TrxDate;
			#endregion Data Properties

			#region Clone
			/// <summary>
			/// Creates and returns a new copy of the <see cref="BprPackageRepositoryEntityData"/> class.
			/// </summary>
			public object Clone()
			{
				BprPackageRepositoryEntityData _tmp = new BprPackageRepositoryEntityData();
				
				// primitive properties ------------------------
				_tmp.TrxId = this.TrxId;  
				_tmp.OriginalTrxId = this.OriginalTrxId;      
				// The array is shared and not duplicated, so an undo snapshot does not guard
				// against changes made inside the array's bytes.
				_tmp.InstDefinition = this.InstDefinition;  
				_tmp.TrxDate = this.TrxDate;  
				_tmp.EntityState = this.EntityState;
				return _tmp;
			}
			#endregion
			
			/// <summary>
			/// A new data container starts as Added, so newly built entities count as inserts until
			/// AcceptChanges or EndEdit changes the state.
			/// </summary>
			private EntityState currentEntityState = Entities.EntityState.Added;	
			/// <summary>
			/// Gets the <see cref="EntityState"/>.
			/// </summary>
			[Browsable(false), XmlIgnore]
			public EntityState EntityState
			{
				get{ return currentEntityState; }
				set{ currentEntityState = value; }
			}
		}
		#endregion
	}
	#endregion
	
	#region BprPackageRepositoryEventArgs class
	/// <summary>
	/// <see cref="BprPackageRepository"/> event argument class.
	/// </summary>
	public class BprPackageRepositoryEventArgs : System.EventArgs
	{ 		
		#region Private Members 
		
		private BprPackageRepositoryColumn column;
		private object value = null;
		#endregion
		
		#region Constructors
		/// <summary>
		/// Initializes new instance of BprPackageRepositoryEventArgs class.
		/// </summary>
		/// <param name="column">BprPackageRepositoryColumn as enum</param>
		public BprPackageRepositoryEventArgs(BprPackageRepositoryColumn column)
		{
			this.column = column;
		}
		
		/// <summary>
		/// Initializes new instance of BprPackageRepositoryEventArgs class.
		/// </summary>
		/// <param name="column">BprPackageRepositoryColumn name as enum</param>
		/// <param name="value">Column value</param>
		public BprPackageRepositoryEventArgs(BprPackageRepositoryColumn column, object value)
		{
			this.column = column;
			this.value = value;
		}
		#endregion
		
		#region Public Properties

		/// <summary>
		/// Provides access to the column that fired the event
		/// </summary>
		public BprPackageRepositoryColumn Column
		{
			get
			{
				return column;
			}
		}
		
		/// <summary>
		/// Provides access to the value of the column that fired the event
		/// </summary>
		public object Value
		{
			get
			{
				return value;
			}
		}
		#endregion
	}
	#endregion
	
	#region BprPackageRepositoryComparer class
	/// <summary>
	/// Comparer class for BprPackageRepository class type
	/// </summary>
	public class BprPackageRepositoryComparer : System.Collections.Generic.IComparer<BprPackageRepository>
	{
		#region private member
		/// <summary>
		/// class member variable to maintain the current column for which comparison will be done
		/// </summary>
		private BprPackageRepositoryColumn whichComparison;
		#endregion

		#region Constructors
		/// <summary>
		/// Default constructor of the class, comparing on the first column, TrxId
		/// </summary>		
		public BprPackageRepositoryComparer() 	{ this.whichComparison = BprPackageRepositoryColumn.TrxId; }
		
		/// <summary>
		/// Overloaded constructor class initializes the BprPackageRepository column to the enum value
		/// passed in
		/// </summary>
		public BprPackageRepositoryComparer(BprPackageRepositoryColumn column)
		{
			whichComparison = column;
		}
		#endregion Constructors
		
		#region Comparison Methods
		/// <summary>
		/// Determines whether BprPackageRepository is equal to another BprPackageRepository
		/// </summary>
		/// <param name="a">BprPackageRepository</param>
		/// <param name="b">BprPackageRepository</param>
		/// <returns>
		///     true BprPackageRepository values are equal
		///     false one or both BprPackageRepository values are different or null
		/// </returns>
		/// <remarks>
		/// Used in LINQ sorting when multiple columns are sorted
		/// </remarks>
		public bool Equals(BprPackageRepository a, BprPackageRepository b)
		{
			// Two entities count as equal here when only the selected column matches, even if
			// other columns differ.
			return this.Compare(a,b) == 0; // this is similar to the Equals functionality of the for -> IEqualityComparer 
		}
		
		/// <summary>
		/// Computes a hash value for BprPackageRepository
		/// </summary>
		/// <param name="entity">BprPackageRepository</param>
		/// <returns>Int32 hash value for BprPackageRepository</returns>
		/// <remarks>
		/// Used in LINQ sorting when multiple columns are sorted
		/// </remarks>
		public int GetHashCode(BprPackageRepository entity)
		{
			// This hash uses all columns, while Equals above looks only at the selected column, so
			// entities that are equal here can get different hashes.
			return entity.GetHashCode();
		}

		/// <summary>
		/// Performs comparison logic
		/// </summary>
		/// <param name="a">BprPackageRepository</param>
		/// <param name="b">BprPackageRepository</param>
		/// <returns>
		/// The result of comparing the selected column of both entities
		/// </returns>
		public int Compare(BprPackageRepository a, BprPackageRepository b)
		{
			// Comparison goes by the column enum's name through a reflection-based property
			// comparer, so enum member names must match the property names.
			EntityPropertyComparer pc = new EntityPropertyComparer(this.WhichComparison.ToString());
			return pc.Compare(a, b);
		}
		#endregion Comparison Methods
		
		#region Public Methods
		/// <summary>
		/// Column on which the comparision would be done
		/// </summary>		
		public BprPackageRepositoryColumn WhichComparison
		{
			get { return this.whichComparison; }
			set { this.whichComparison = value; }
		}
		#endregion Public Methods
	}
	#endregion
	#region BprPackageRepositoryKey class
	/// <summary>
	///		Wraps the unique identifier values for the <see cref="BprPackageRepository"/> object.
	/// </summary>
	[Serializable, CLSCompliant(true)]
	public class BprPackageRepositoryKey : EntityKeyBase
	{
		#region Constructors

		public BprPackageRepositoryKey()
		{
		}
			
		
		/// <summary>
		/// The key and the entity point at each other, so later TrxId changes on either side reach
		/// the other. Entity is set before TrxId is copied, which keeps the key's TrxId setter from
		/// writing the same value back into the entity.
		/// </summary>
		public BprPackageRepositoryKey(BprPackageRepositoryBase entity)
		{			
			this.Entity = entity;
			
			if (entity != null)
			{
				this.TrxId = entity.TrxId;
				}
		}
		
		public BprPackageRepositoryKey(System.Int32 trxId)
		{
			this.TrxId = trxId;
			}
		#endregion
		
		#region Accessor Properties
		
		private BprPackageRepositoryBase _entity;

		/// <summary>
		/// Back reference to the entity that this <see cref="BprPackageRepository"/> provides identifiers for.
		/// </summary>
		public BprPackageRepositoryBase Entity
		{
			get { return this._entity; }
			set { this._entity = value; }
		}
	
		private System.Int32 _trxId;
/// <summary>
/// Member variable for ((BprPackageRepository)(Entity)).TrxId.
/// <seealso cref="BprPackageRepository.TrxId"/>
/// </summary>
		public System.Int32 TrxId
		{
			get 
			{
				return this._trxId;
				}
			set
			{
				// Setting a key that is bound to an entity also changes the entity's TrxId, and
				// that raises the entity's column events and can mark it Changed. The entity's
				// TrxId setter writes the value straight back here, and the equality check ends
				// the recursion after one round.
				if(this.Entity != null)
				{
					this.Entity.TrxId = value;
				}
				this._trxId = value;
				}
			}	
		#endregion
		
		#region Base Method Overrides
		/// <summary>
		///		Loads the unique identifier values from an <see cref="IDictionary"/> instance.
		/// </summary>
		/// <param name="values">An <see cref="IDictionary"/> at least containing values for each of the <see cref="EntityKeyBase"/>'s composite keys.</param>
		public override void Load(IDictionary values)
		{
			if(values != null)
			{
				// A missing or null TrxId entry loads as 0. Because this goes through the TrxId
				// setter, it also updates a bound entity.
				this.TrxId = (values["TrxId"] != null) ? (System.Int32)EntityUtil.ChangeType(values["TrxId"], typeof(System.Int32)) : 0;
				}
			}
		
		/// <summary>
		///		Returns the unique identifiers in an <see cref="IDictionary"/> instance.
		/// </summary>
		/// <returns></returns>
		public override IDictionary ToDictionary()
		{			
			Hashtable _values = new Hashtable();
			
			_values.Add("TrxId", this.TrxId);
			return _values;
		}
		
		#endregion Base Method Overrides
	
		#region ToString
		
		/// <summary>
		/// Returns a string that represents the key values.
		/// </summary>
		public override string ToString()
		{
			return String.Format("TrxId: {0}{1}",
				this.TrxId,
				Environment.NewLine
				);
		}
		#endregion
		
	}
	#endregion

	#region BprTrxIdSeed class
	/// <summary>
	/// SEED Implementation of BprTrxIdSeedBase to allow change the derived code.
	/// </summary>

	[Serializable, CLSCompliant(true)]
	public class BprTrxIdSeed : BprTrxIdSeedBase
	{
		public BprTrxIdSeed()
		{
		}
	}
	#endregion
}
