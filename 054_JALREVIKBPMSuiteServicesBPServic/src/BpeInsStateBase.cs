#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;

#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{	
	/// <summary>
	/// 	The base class which encapsulating Data & behavior for the <c>BpeInsState</c> class.
	///		Override Methods can be defined in the subclassed <see cref="BpeInsState"/> <br/>
	///		Base class is defined seperately to keep the methods for the class separated from the new methods.
	///		This is done so that if the table structure changes, then most of the changes are limited to this base class.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	[DataObject]
	[DataContract]
	public abstract class BpeInsStateBase : EntityBase, IBpeInsState, IEntityId<BpeInsStateKey>, ICloneable, IEditableObject, IComponent, INotifyPropertyChanged
	{
		///<summary>
		/// An event raised when some property of the entity changes.
		///</summary>
		[field: NonSerialized]
		public event BpeInsStateEventHandler ColumnChanging;

		///<summary>
		/// An event raised when some property of the entity changes.
		///</summary>
		[field: NonSerialized]
		public event BpeInsStateEventHandler ColumnChanged;
		
		/// <summary>
		/// 	Initializes a new instance of the <see cref="BpeInsStateBase"/> class.
		/// </summary>
		public BpeInsStateBase()
		{
			entityData = new BpeInsStateEntityData();
			
			backupData = null;
			
		}	//End of Constructor
		
		/// <summary>
		/// 	Initializes a new instance of the <see cref="BpeInsStateBase"/> class.
		///		This constructor will apply default values from the physical table
		///		to the properties on this entity.
		/// </summary>
		/// <param name="bisGuid"></param>
		/// <param name="bisInsId"></param>
		/// <param name="bisState"></param>
		public BpeInsStateBase(string bisGuid, int? bisInsId, bool bisState)
		{
			entityData = new BpeInsStateEntityData();
			
			//initialization code for 3 properties	
			BisGuid = bisGuid;	
			BisInsId = bisInsId;	
			BisState = bisState;

			backupData = null;
		}
		
		
		/// <summary>
		///     Creates a new instance of the <see cref="BpeInsState"/> class.
		/// </summary>
		/// <param name="bisGuid"></param>
		/// <param name="bisInsId"></param>
		/// <param name="bisState"></param>
		/// <returns>BpeInsState</returns>
		public static BpeInsState CreateBpeInsState(string bisGuid, int? bisInsId, bool bisState)
		{
			BpeInsState newbpeInsState = new BpeInsState();
			newbpeInsState.BisGuid = bisGuid;
			newbpeInsState.BisInsId = bisInsId;
			newbpeInsState.BisState = bisState;
			return newbpeInsState;		
		}
		
		#region Properties
		
				
		/// <summary>
		///  Base Entity Property	for BisGuid which maps to the physical column BisGuid in table BPE_InsState.
		/// </summary>
		[DataMember]
		[Description("")]
		[Bindable(true)]
		[DataObjectField(true, false, false, 36)]
		public virtual string BisGuid
		{
			get
			{
				return entityData.BisGuid;
			}
			set
			{
				if (entityData.BisGuid == value)
					return;

				// The changing notification goes out before the field is written, so its handlers
				// still see the old value. OnColumnChanging also stops cache tracking under the
				// old key, which has to happen before the key changes.
				OnColumnChanging(BpeInsStateColumn.BisGuid, entityData.BisGuid);
				entityData.BisGuid = value;
				//Update the entity key.
				EntityId.BisGuid = value;
				// While deserializing, the state carried in the stream must not be overwritten, so
				// the Unchanged to Changed step is skipped. Added and Changed are never touched
				// here.
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
						this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BpeInsStateColumn.BisGuid, entityData.BisGuid);
				
				OnPropertyChanged("BisGuid");
			}
		}
		
		/// <summary>
		///  Base Entity Property	for BisGuid which maps to the physical column BisGuid in table BPE_InsState.
		/// </summary>
		/// <remarks>
		///		This property hides the original value inherited from the EntityBase class.
		/// </remarks>
		[Browsable(false)]
		[DataMember]
		public virtual string OriginalBisGuid
		{
			get 
			{
				return entityData.OriginalBisGuid;
			}
			set
			{
				entityData.OriginalBisGuid = value;
			}
		}
				
		/// <summary>
		///  Base Entity Property	for BisInsId which maps to the physical column BisInsId in table BPE_InsState.
		/// </summary>
		[XmlElement(IsNullable = true)]
		[DataMember]
		[Description("")]
		[Bindable(true)]
		[DataObjectField(false, false, true)]
		public virtual int? BisInsId
		{
			get
			{
				return entityData.BisInsId;
			}
			set
			{
				if (entityData.BisInsId == value)
					return;

				OnColumnChanging(BpeInsStateColumn.BisInsId, entityData.BisInsId);
				entityData.BisInsId = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
						this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BpeInsStateColumn.BisInsId, entityData.BisInsId);
				
				OnPropertyChanged("BisInsId");
			}
		}
		
		/// <summary>
		///  Base Entity Property	for BisState which maps to the physical column BisState in table BPE_InsState.
		/// </summary>
		[DataMember]
		[Description("")]
		[Bindable(true)]
		[DataObjectField(false, false, false)]
		public virtual bool BisState
		{
			get
			{
				return entityData.BisState;
			}
			set
			{
				if (entityData.BisState == value)
					return;

				OnColumnChanging(BpeInsStateColumn.BisState, entityData.BisState);
				entityData.BisState = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
						this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BpeInsStateColumn.BisState, entityData.BisState);
				
				OnPropertyChanged("BisState");
			}
		}
		
		#endregion
		#region Validation
		///<summary>
		///   Adds the validation rules for this object
		///</summary>
		protected override void AddValidationRules()
		{
			// BisGuid
    		ValidationRules.AddRule(CommonRules.NotNull,		new ValidationRuleArgs("BisGuid", "Bis Guid"));
			// 36 matches the length declared in the DataObjectField attribute on BisGuid.
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("BisGuid", "Bis Guid", 36));
		}
		
		#endregion	
		
		#region Parent Table Information
		///<summary>
		/// Gets the name of the underlying database table.
		///</summary>
		[XmlIgnore]
		[Browsable(false)]
		public override string TableName
		{
			get	{ return "BPE_InsState"; }
		}
		
		///<summary>
		/// Gets the table column names.
		///</summary>
		[XmlIgnore]
		[Browsable(false)]
		public override string[] TableColumns
		{
			get
			{
				return new string[]{"bis_guid","bis_insId","bis_state"};
			}
		}
		
		#endregion
		
		#region Behaviors
		
		///<summary>
		/// An event raised when this object is in a BindingList and the CancelNew method is
		///	called for the list that contains this object.
		///</summary>
		[field: NonSerialized]
		public event CancelAddNewEventHandler CancelAddNew;

		/// <summary>
		///		This event is raised when the object is added to the CancelAddNew event of a binding list.
		/// </summary>
		public void OnCancelAddNew()
		{
			if (this.SuppressEntityEvents)
				return;

			if (null != CancelAddNew)
				CancelAddNew(this, EventArgs.Empty);
		}
		
		#region  Transaction (IEditableObject)
		void IEditableObject.BeginEdit()
		{
			// A nested BeginEdit keeps the first snapshot, so CancelEdit always goes back to the
			// state from before the outermost BeginEdit.
			if (!inTxn)
				backupData = entityData.Clone() as BpeInsStateEntityData;
			
			inTxn = true;
	
		}
		
		void IEditableObject.CancelEdit()
		{
			if (inTxn)
			{
				// The whole data block is swapped back, EntityState included, because the snapshot
				// was taken with Clone. A row that was newly added through binding is then removed
				// from its list.
				entityData = backupData;
				backupData = null;
				inTxn = false;
				if (this.bindingIsNew)
				{
					if (this.parentCollection != null)
						this.parentCollection.Remove(this as BpeInsState);
				}
			}
		}
		
		void IEditableObject.EndEdit()
		{
			//EndEdit is different behavior from CancelEdit in this regard.
			//EndEdit commits, but we want to keep changes pending because the Save()
			//call will also commit the data.

			if (inTxn)
			{
				// Unlike CancelChanges, EndEdit does not touch _originalData. The changes stay
				// pending and IsDirty stays true until AcceptChanges runs.
				backupData = null;
				if (IsDirty)
				{
					if (this.bindingIsNew)
					{
	                	// A row created through binding becomes Added only if it was edited.
	                	// Otherwise the bindingIsNew flag is simply cleared below.
	                	this.EntityState = EntityState.Added;
						this.bindingIsNew = false;
					}
					else if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}
				this.bindingIsNew = false;
				inTxn = false;
			}
		}
		#endregion
		
		#endregion

		#region Parent Implementation
		/// <summary>
		/// 	Gets or sets the parent collection.
		/// </summary>
		/// <value>An object reference.</value>
		[XmlIgnore]
		[Browsable(false)]
		public override object ParentCollection
		{
			get { return this.parentCollection; }
			// A value that is not a TList of BpeInsState is stored as null by the "as" cast.
			set { this.parentCollection = value as TList<BpeInsState>; }
		}
		
		/// <summary>
		///	Called when an entity property has changed.  Any property in this object marked virtual can override this method.
		/// </summary>
		private void OnEntityChanged()
		{
			// Collection notifications are held back during a BeginEdit/EndEdit transaction, so
			// the parent list only hears about committed edits.
			if (this.SuppressEntityEvents
				|| inTxn)
				return;

			if (this.parentCollection != null)
			{
				this.parentCollection.EntityChanged(this as BpeInsState);
			}
		}

		#endregion
		
		/// <summary>
		/// 	Makes a copy of this object.
		/// </summary>
		/// <returns>A copy of this object.</returns>
		public virtual BpeInsState Copy()
		{
			// shallow copy this object.
			BpeInsState copy = new BpeInsState();
			// Events are held back while copying, so filling in the copy does not notify listeners
			// or a parent collection.
			copy.SuppressEntityEvents = true;

			copy.BisGuid = this.BisGuid;
			copy.OriginalBisGuid = this.OriginalBisGuid;
			copy.BisInsId = this.BisInsId;
			copy.BisState = this.BisState;
			// EntityState is copied last, because the setters above can move a fresh copy's state
			// to Changed.
			copy.EntityState = this.EntityState;
			
			copy.SuppressEntityEvents = false;
			return copy;
		}
		
		#region ICloneable Members
		/// <summary>
		///Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public object Clone()
		{
			return this.Copy() as BpeInsState;
		}
		
		/// <summary>
		/// 	Performs a deep copy of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState"/> object
		/// </summary>
		/// <returns></returns>
		public virtual BpeInsState DeepCopy()
		{
			// Unlike Copy, this goes through EntityHelper rather than setting each property one by
			// one.
			return EntityHelper.Clone(this as BpeInsState) as BpeInsState;
		}
				
		/// <summary>
		/// 	Makes a copy of the object
		/// </summary>
		/// <param name="x"></param>
		/// <returns>An object (the copy)(as opposed to reference)</returns>
		public static object MakeCopyOf(object x)
		{
			if (x == null)
				return null;
			
			if (x is ICloneable)
				return (x as ICloneable).Clone();
			
			throw new NotSupportedException("Object Does Not Implement the ICloneable Interface.");
		}
		#endregion
		#region Changed Properties Information

		/// <summary>
		///		Rejects all changes made to the entity's properties since it was last accepted.
		/// </summary>
		/// <remarks>
		///		Upon calling this method in an entity, it's properties will revert back to
		///		the original values that they had before changes were made to them.
		/// </remarks>
		public override void CancelChanges()
		{
			(this as IEditableObject).CancelEdit();
			//restore the original values to the entity.
			
            if (_originalData != null)
            {
                entityData = _originalData.Clone() as BpeInsStateEntityData;
            
			}	
		}
		
		/// <summary>
		///		Accepts the changes made to this object.
		/// </summary>
		/// <remarks>
		///		<para>After calling this method, properties such as <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.EntityBase.IsDirty"/>
		///		and <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.EntityBase.IsChanged"/>
		///		will have a value of false.  This method is automatically called when using the
		///		the <see cref="DataRepository"/>
		///		to persist the entity to the underlying datasource.</para>
		///		<para><Note type="caution">None of the child objects are updated with this method, as they
		///		do not take part in tracking changes in the parent object.</Note></para>
		/// </remarks>
		///		
		public override void AcceptChanges()
		{
			base.AcceptChanges();
			
			_originalData = null;
			// A fresh copy is stored so that later edits to entityData cannot change the baseline.
			// IsPropertyChanged, HasDataChanged and CancelChanges all compare against this copy.
			_originalData = entityData.Clone() as BpeInsStateEntityData;
			
			
		}
		
		
		/// <summary>
		/// 	Determines if a property has changed in this entity.
		/// </summary>
		/// <param name="column"></param>
		/// <returns>
		/// 	<c>true</c> if the specified column has changed; otherwise, <c>false</c>.
		/// </returns>
		public bool IsPropertyChanged(BpeInsStateColumn column)
		{
		   // This reads _originalData without a null check, so it assumes AcceptChanges has been
		   // called at least once on this instance.
		   switch(column)
		   {
			   
				case BpeInsStateColumn.BisGuid:
					return entityData.BisGuid != _originalData.BisGuid;
				
				case BpeInsStateColumn.BisInsId:
					return entityData.BisInsId != _originalData.BisInsId;
				
				case BpeInsStateColumn.BisState:
					return entityData.BisState != _originalData.BisState;
				
				default:
					return false;
		   }
		}
		
		/// <summary>
		/// 	Determines whether any property of this entity has changed.
		/// </summary>
		/// <returns><c>true</c> if at least one property has changed; otherwise, <c>false</c>.</returns>
		public bool HasDataChanged()
		{
			return
				entityData.BisGuid !=  _originalData.BisGuid ||
				entityData.BisInsId !=  _originalData.BisInsId ||
				entityData.BisState !=  _originalData.BisState;
		}
		#endregion
		
		#region Static Methods
		/// <summary>
		/// 	Override that verifies the value passed in is of the type <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsStateBase"/>.
		/// </summary>
		/// <returns></returns>
		public override bool Equals(object Object1)
		{
			return Object1 is BpeInsStateBase && BpeInsStateBase.Equals(this, (BpeInsStateBase)Object1);
		}
		
		/// <summary>
		/// 	Override of GetHashcode.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// A null BisGuid or BisInsId hashes as an empty string, which agrees with Equals
			// treating two nulls as equal.
			return (BisGuid==null?String.Empty:BisGuid).GetHashCode()^(BisInsId==null?String.Empty:BisInsId.ToString()).GetHashCode()^BisState.GetHashCode();
		}
		
		/// <summary>
		/// 	Compares this object against another to determine if the two objects are the same.
		/// </summary>
		/// <returns></returns>
		public virtual bool Equals(BpeInsStateBase toObject)
		{
			if (toObject == null) return false; 
				
			return BpeInsStateBase.Equals(this, toObject);
		}	
		
		/// <summary>
		/// 	Compares two <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsStateBase"/> objects to determine if they are the same.
		/// </summary>
		/// <param name="Object1"></param>
		/// <param name="Object2"></param>
		/// <returns>True if the objects have the same values</returns>
		public static bool Equals(BpeInsStateBase Object1, BpeInsStateBase Object2)
		{
			if (Object1 == null && Object2 == null)
				return true;
				
			// XOR is true when exactly one side is null, which returns false. Two nulls were
			// already handled as equal just above.
			if ((Object1 == null ^ Object2 == null)) 
				return false;
				
			bool _equals = true;

			// BisGuid
			if (Object1.BisGuid != Object2.BisGuid)
			{
				_equals = false;	
			}

			// BisInsId
			if(Object1.BisInsId != null && Object2.BisInsId != null)
			{
				if (Object1.BisInsId != Object2.BisInsId)
				{
					_equals = false;
				}
			}
			else if (!(Object1.BisInsId == null && Object2.BisInsId == null))
			{
				// 1 of the 2 is null, and the other is not.
				_equals = false;
			}
			

			// BisState
			if (Object1.BisState != Object2.BisState)
			{
				_equals = false;	
			}

			return _equals;
		}
		#endregion
				
		#region IComponent Interface
		/// <summary>
		/// Gets or sets the site of the object.
		/// </summary>
		/// <value/>
		/// <returns>The <see cref="T:System.ComponentModel.ISite"></see> associated with the object.</returns>
		/// <PermissionSet>
		/// <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"/>
		/// </PermissionSet>
		[XmlIgnore]
		[SoapIgnore]
		[Browsable(false)]
		public ISite Site
		{
			get
			{
				return _site;
			}
			set
			{
				_site = value;
			}
		}

		/// <summary>
		/// When the object is disposed by calling <see cref="M:System.ComponentModel.IComponent.Dispose"/>,
		///		the disposed event is raised.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Disposed;		
		/// <summary>
		/// Disposes of the resources, other than memory, used by the current object.
		/// </summary>
		/// <PermissionSet>
		/// <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"/>
		/// </PermissionSet>
		public virtual void Dispose()
		{
			// The parent list is dropped before Disposed is raised, so the handlers no longer see
			// this object as belonging to a collection.
			this.parentCollection = null;
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Raises the Disposed event when disposing.
		/// </summary> 
		protected virtual void Dispose(bool disposing)
		{
			if (!disposing) return;
		
			// Call our event.
			if (null != Disposed)
				Disposed(this, EventArgs.Empty);
		}
		#endregion
		
		#region Key Wrapper Property
		/// <summary>
		/// This property wraps all the entity's primary key properties
		///	into one key object.
		/// </summary>
		[XmlIgnore]
		public virtual BpeInsStateKey EntityId
		{
			get
			{
				// The key is created lazily and then tied to this entity, so later key edits write
				// through to BisGuid.
				if (_entityId == null)
					_entityId = new BpeInsStateKey(this);
				return _entityId;
			}
			set
			{
				// An assigned key is bound to this entity, so from then on its BisGuid setter
				// updates this entity.
				if (value != null)
					value.Entity = this;
				_entityId = value;
			}
		}
		#endregion
		
		#region EntityState
		/// <summary>
		/// Gets the current entity state.  This does not directly map to
		///	a database field, as its value is calculated based on whether the data has
		///	changed or not, via a call to the AcceptChanges and CancelChanges methods.
		/// </summary>
		/// <remarks>
		///		The three possible states for the entity are
		///		<b>EntityState.Unchanged</b>
		///		<b>EntityState.Changed</b>
		///		<b>EntityState.Added</b>
		/// </remarks>
		[XmlIgnore]
		[Browsable(false)]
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
		
		#endregion				
		
		#region EntityTrackingKey
		/// <summary>
		/// Gets the value to be used by the EntityRepository as the cache key 
		/// to track this object for changes.
		/// </summary>
		[XmlIgnore]
		public override string EntityTrackingKey
		{
			get
			{
				
				if (this.entityTrackingKey == null)

				{
					// The key is built once from the BisGuid at first use and then cached. For
					// example, a BisGuid of "abc" gives "BpeInsState|abc". When the guid changes
					// later, the cached string is not rebuilt here.
					entityTrackingKey = new System.Text.StringBuilder("BpeInsState")
					.Append("|").Append( this.BisGuid.ToString()).ToString();
				}
				return entityTrackingKey;
			}

			set
			{
				// A null assignment is ignored, so once the key has been built it can be replaced
				// but never cleared.
				if (value != null)
				{
					entityTrackingKey = value;
				}
			}

		}

		#endregion
		#region ToString Method
		/// <summary>
		/// Returns a <see cref="System.String" /> that represents the current <see cref="System.Object" />.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents the current <see cref="System.Object" />.</returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{4}{3}- BisGuid: {0}{3}- BisInsId: {1}{3}- BisState: {2}{3}", BisGuid, (BisInsId==null?String.Empty:BisInsId.ToString()), BisState, Environment.NewLine, this.GetType());
		}
		#endregion
		
		#region Serialization/Deserialization
			
		/// <summary>
		/// Called before the object is deserializing.  This sets the inital state of
		/// the object to how a new object instance is normally configured.
		/// </summary>
		[OnDeserializing]
		private void Initialize_BeforeDeserializing(StreamingContext context)
		{
			// This flag stays set until the OnDeserialized callback below clears it. Property
			// setters that run in between do not mark the entity as changed.
			this._deserializing = true;
			
			// OnDeserializing runs before any field is restored, so entityData is recreated here
			// to give restored members something to land in. Validation rules are rebuilt because
			// they are not part of the stream.
			entityData = new BpeInsStateEntityData();
			
			backupData = null;
			this.AddValidationRules();
			
		}
		
		/// <summary>
		/// Called after the object has gone through deserialization.  This restores
		///	state that that any entity internal state is as it should be.
		/// </summary>
		[OnDeserialized]
		private void Initialize_Deserialized(StreamingContext context)
		{
			this._deserializing = false;
		}
		#endregion



		#region OnColumnChanging Overloads
		///<summary>
		/// Client can subscribe to OnColumnChanging events in this object.  This is especially useful
		///	for cloned objects (so a specific handler can be removed that is needed for the cloned object).
		///</summary>
		public void OnColumnChanging(BpeInsStateColumn column)
		{
			this.OnColumnChanging(column, null);
		}
		/// <summary>
		///	This event is used when a value is changing.  This event can only be subscribed to via events
		///	anywhere in your business objects in a partial class definition.  Subscribe to the OnColumnChanging event to get notified that a property
		///		value has changed.  This event is raised to all currently subscribed objects once an value in <see cref="T:JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState" /> changes and
		///		the <see cref="P:JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState.EntityState">EntityState</see> is Unchanged.
		/// </summary>
		/// <param name="column"><see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsStateColumn">BpeInsStateColumn</see> value for the column which has changed.</param>
		/// <param name="value">Inserting/New value for the changed entity property.</param>
		public void OnColumnChanging(BpeInsStateColumn column, object value)
		{
			//if a tracked entity property is changing for this object,
			//then remove this from the tracking cache because it'll have to 
			//get a new key now!
			if (this.IsEntityTracked && this.EntityState != EntityState.Added && !EntityManager.TrackChangedEntities)
			{
				EntityManager.StopTracking(entityTrackingKey);
			}

			if (ColumnChanging != null && !SuppressEntityEvents)
				ColumnChanging(this, new BpeInsStateEventArgs(column, value));
		}
		#endregion
				
		#region OnColumnChanged Overloads
		///<summary>
		/// This version does not take any params since we are doing away with typed even raising.  Instead just reference the
		/// ChangedColumn by name.
		///</summary>
		///<param name="column"></param>
		public void OnColumnChanged(BpeInsStateColumn column)
		{
			this.OnColumnChanged(column, null);
		}
		
		/// <summary>
		///	This event raises an OnColumnChanged event to all other subscribed objects to let them know that a property item has changed.  Useful
		///		for clients that bind to a business object, such as forms or user controls.
		/// </summary>
		/// <param name="column"><see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsStateColumn">BpeInsStateColumn</see> value for the column which has changed.</param>
		/// <param name="value">Inserting/New value for the changed entity property.</param>
		public void OnColumnChanged(BpeInsStateColumn column, object value)
		{

			if (ColumnChanged != null && !SuppressEntityEvents)
			{
				ColumnChanged(this, new BpeInsStateEventArgs(column, value));
			}

			OnEntityChanged();
		}

		#endregion



		#region EntityData structure
		
		/// <summary>
		/// We make this data structure internal so that real property names are used in all accessors.
		/// This saves us from having to create  shadow properties with longer names to map the
		/// actual persistent names.
		/// </summary>
		/// <summary>
		/// Internal use only. Do not reference this in your code!
		/// </summary>
		[BrowsableAttribute(false), EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[Serializable]
		protected internal class BpeInsStateEntityData : ICloneable
		{
			public string BisGuid;
			public string OriginalBisGuid;
			public int? BisInsId;
			public bool BisState;
			
			#region ICloneable Members
			/// <summary>
			///Creates a new object that is a copy of the current instance.
			/// </summary>
			/// <returns>A new object that is a copy of this instance.</returns>
			public object Clone()
			{
				BpeInsStateEntityData _tmp = new BpeInsStateEntityData();
				_tmp.BisGuid = this.BisGuid;
				_tmp.OriginalBisGuid = this.OriginalBisGuid;
				_tmp.BisInsId = this.BisInsId;
				_tmp.BisState = this.BisState;
				_tmp.EntityState = this.EntityState;
				return _tmp;
			}
			#endregion

			#region EntityState
			/// <summary>
			/// New data blocks start as Added. The Clone method carries the current state across
			/// explicitly, so snapshots keep it.
			/// </summary>
			private EntityState currentEntityState = EntityState.Added;
			
			/// <summary>
			/// Internal use only. Do not reference this in your code!
			/// </summary>
			[XmlIgnore]
			[BrowsableAttribute(false), EditorBrowsableAttribute(EditorBrowsableState.Never)]
			public EntityState EntityState 
			{
				get { return this.currentEntityState; }
				set { this.currentEntityState = value; }
			}
			#endregion
		}
		
		#endregion

		#region Private members
		
		/// <summary>
		/// Internal use only. Do not reference this in your code!
		/// </summary>
		private BpeInsStateEntityData entityData;

		private BpeInsStateEntityData _originalData;
		private BpeInsStateEntityData backupData;

		private string entityTrackingKey;
		[NonSerialized]
		private TList<BpeInsState> parentCollection;
		
		/// <summary>
		/// Internal use only. Do not reference this in your code!
		/// </summary>
		private bool inTxn;
		private ISite _site;
		
		private BpeInsStateKey _entityId;
		private bool _deserializing = false;
		
		#endregion
		
		#region Generated Events
		///<summary>
		/// Represents the method that handles the CancelAddNew event.
		///</summary>
		public delegate void CancelAddNewEventHandler(object sender, EventArgs e);
		#endregion
		
	}//End Class

	/// <summary>
	/// Encapsulates the information for when a property changes.
	/// </summary>
	public class BpeInsStateEventArgs : EventArgs
	{
		private BpeInsStateColumn column;
		private object value;

		/// <summary>
		/// 	Initializes a new instance of the <see cref="BpeInsStateEventArgs"/> class.
		/// </summary>
		/// <param name="column">property name that has changed</param>
		public BpeInsStateEventArgs(BpeInsStateColumn column)
		{
			this.column = column;
		}

		/// <summary>
		/// 	Initializes a new instance of the <see cref="BpeInsStateEventArgs"/> class.
		/// </summary>
		/// <param name="column">property name that has changed</param>
		/// <param name="value">new value property is changing to</param>
		public BpeInsStateEventArgs(BpeInsStateColumn column, object value)
		{
			this.column = column;
			this.value = value;
		}
		
		/// <summary>
		/// 	Gets the column that changed.
		/// </summary>
		/// <value></value>
		public BpeInsStateColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// 	Gets the new value that the column is changing to.
		/// </summary>
		/// <value></value>
		public object Value
		{
			get { return this.value; }
		}
	}

	#region BpeInsStateComparer
	/// <summary>
	/// IComparer implementation for sorting <see cref="BpeInsState"/> objects
	/// </summary>
	public class BpeInsStateComparer : System.Collections.Generic.IComparer<BpeInsState>
	{
		BpeInsStateColumn whichComparison;
	
		/// <summary>
		/// Constructor for creating an BpeInsStateComparer used for comparing <see cref="BpeInsState"/> objects.
		/// </summary>
		public BpeInsStateComparer()
		{
			this.whichComparison = BpeInsStateColumn.BisGuid;
		}
		/// <summary>
		/// Constructor for creating an BpeInsStateComparer used for comparing <see cref="BpeInsState"/> objects.
		/// </summary>
		public BpeInsStateComparer(BpeInsStateColumn column)
		{
			this.whichComparison = column;
		}
		#region IComparer<BpeInsState> Members

		/// <summary>
		/// Determines if two <see cref="BpeInsState"/> objects are the same based on the column set in the constructor.
		/// </summary>
		public bool Equals(BpeInsState a, BpeInsState b)
		{
			// Equality here means equal in the chosen sort column only. GetHashCode uses every
			// field, so the two can disagree when used together in a hashed collection.
			return Compare(a,b) == 0;
		}
			
		/// <summary>
		/// Gets the hashcode for this entity object.
		/// </summary>
		public int GetHashCode(BpeInsState entity)
		{
			return entity.GetHashCode();
		}
		
		/// <summary>
		/// Performs a comparison of two objects of the same type and returns a value indicating
		/// whether one object is less than, equal to, or greater than the other.
		/// </summary>
		///<param name="a">First object to compare</param>
		///<param name="b">Second object to comapare</param>
		/// <returns>Negative value if a less than b, 0 if a equals b, or a positive value if a is greather than b.</returns>
		public int Compare(BpeInsState a, BpeInsState b)
		{
			// Sorting is done by the property whose name matches the column enum member. With the
			// default constructor, this is the enum's first column, BisGuid.
			EntityPropertyComparer comparer = new EntityPropertyComparer(whichComparison.ToString());
			return comparer.Compare(a,b);
		}
		
		/// <summary>
		/// Gets or sets the type of column comparison to do.
		/// </summary>
		public BpeInsStateColumn WhichComparison
		{
			get { return whichComparison; }
			set { whichComparison = value; }
		}
		
		#endregion
	}
	#endregion
	
	#region BpeInsStateKey class
	/// <summary>
	///		Wraps the unique identifier values for the <see cref="BpeInsState"/> object.
	/// </summary>
	[CLSCompliant(true)]
	[Serializable]
	public class BpeInsStateKey : EntityKeyBase
	{
		#region Private members
				
		BpeInsStateBase _entity;
		
		private string _bisGuid;

		#endregion

		#region Constructors

		/// <summary>
		/// 	Initializes a new instance of the <see cref="BpeInsStateKey"/> class.
		/// </summary>
        public BpeInsStateKey()
		{}

		/// <summary>
		/// 	Initializes a new instance of the <see cref="BpeInsStateKey"/> class.
		/// </summary>
		/// <param name="entity">The <see cref="BpeInsState"/> object this key belongs to.</param>
		public BpeInsStateKey(BpeInsStateBase entity)
		{
			this.Entity = entity;
			if (entity != null)
			{
				this.BisGuid = entity.BisGuid;
			}
		}

		/// <summary>
		/// 	Initializes a new instance of the <see cref="BpeInsStateKey"/> class.
		/// </summary>
		/// <param name="bisGuid"></param>
		public BpeInsStateKey(string bisGuid)
		{
			this.BisGuid = bisGuid;
		}
		
		#endregion

		#region Public Properties
		/// <summary>
		/// 	Gets or sets the Entity object
		/// </summary>
		/// <value>The entity.</value>
		public BpeInsStateBase Entity
		{
			get	{ return _entity; }
			set { _entity = value; }
		}
				
		/// <summary>
		/// 	Gets or sets the BisGuid property.
		/// </summary>
		/// <value>The BisGuid property.</value>
		public string BisGuid
		{
			get { return _bisGuid; }
			set
			{
				// Setting the key's BisGuid writes through to the owning entity first, and the
				// entity's BisGuid setter writes back into EntityId. Both sides stop because the
				// entity setter returns early when the value is unchanged.
				if (this.Entity != null)
					this.Entity.BisGuid = value;
				_bisGuid = value;
			}
		}
				
		#endregion

		#region Methods
		/// <summary>
		/// 	Loads the values from the dictionary for the key.
		/// </summary>
		/// <param name="values">A Dictionary containing the key values (BisGuid).</param>
		public override void Load(IDictionary values)
		{
			//If there is no dictionary, don't do anything and return the default key.
			if (values != null)
			{
				// A key entry that is missing or null loads as an empty string rather than null,
				// so a key loaded from a dictionary never has a null BisGuid through this path.
				BisGuid = (values["BisGuid"] != null) ? ((string)EntityUtil.ChangeType(values["BisGuid"], typeof(string))) : String.Empty;
			}
		}
				
		/// <summary>
		/// 	Creates a <see cref="System.Collections.IDictionary"/> representation of this object.
		/// </summary>
		/// <returns>Dictionary representation of this object</returns>
		public override IDictionary ToDictionary()
		{
			IDictionary values = new Hashtable();
			values.Add("BisGuid", BisGuid);
			return values;
		}
				
		/// <summary>
		/// Returns a <see cref="System.String" /> that represents the current <see cref="System.Object" />.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents the current <see cref="System.Object" />.</returns>
		public override string ToString()
		{
			return String.Format("BisGuid: {0}{1}", BisGuid, System.Environment.NewLine);
		}
		
		#endregion
	}
	#endregion
	
} // end namespace
