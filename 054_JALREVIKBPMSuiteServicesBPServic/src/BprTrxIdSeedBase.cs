using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;
namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// This is the Business Object base class providing the basic implementation
	/// of the <see cref="IBprTrxIdSeed"/> interface.
	/// </summary>
	/// <remarks>
	/// The following Codesmith Template was used to generate BprTrxIdSeed.<br/>
	/// Template Location:<br/>
	/// <blockquote>
	/// Generator/MyMeta/Templates/NetTiers/BusinessLogicLayer/EntityBase.cst<br/>
	/// </blockquote>
	/// </remarks>
	[Serializable()]
	[DataObject()]
	[DataContract()]	
	[System.CLSCompliant(true)]
	public abstract class BprTrxIdSeedBase : EntityBase, IEntityId<BprTrxIdSeedKey>, IBprTrxIdSeed, IEntity, System.ICloneable, System.ComponentModel.IEditableObject, System.ComponentModel.IComponent, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
	{ 
	
		#region Variable Declarations
		private BprTrxIdSeedEntityData entityData;
		private BprTrxIdSeedEntityData _originalData;
		private BprTrxIdSeedEntityData backupData;
		private string entityTrackingKey;
		[NonSerialized] 
		private TList<BprTrxIdSeed> parentCollection;
		private bool inTxn = false;
		private bool _deserializing;


        #endregion
        #region Events

        [field: NonSerialized] // don't serialize Event Registrations for Xml or Binary Serialization
        public event BprTrxIdSeedEventHandler ColumnChanging;
        [field: NonSerialized] // don't serialize Event Registrations for Xml or Binary Serialization
        public event BprTrxIdSeedEventHandler ColumnChanged;
		#endregion
		
		#region Construction
		///<summary>
		/// Creates a new <see cref="BprTrxIdSeedBase"/> instance.
		///</summary>
		public BprTrxIdSeedBase()
		{
			this.entityData = new BprTrxIdSeedEntityData();
			this.backupData = null;
		}
		
		public BprTrxIdSeedBase(Nullable<DateTime> trxDate, string usrId)
		{
			this.entityData = new BprTrxIdSeedEntityData();
			this.backupData = null;

			this.TrxDate = trxDate;
			this.UsrId = usrId;
		}
		

		
		public static BprTrxIdSeed CreateBprTrxIdSeed(Nullable<DateTime> trxDate, string usrId)
		{
			BprTrxIdSeed newBprTrxIdSeed = new BprTrxIdSeed();
			newBprTrxIdSeed.TrxDate = trxDate;
			newBprTrxIdSeed.UsrId = usrId;
			return newBprTrxIdSeed;
		}
		

		#endregion Construction
		
		#region Properties	

			
		///<summary>
		/// 
		///		This property maps to the database column: TrxId
		///	<br/><br/>
		///	 <i>
		///		Get/Set value for TrxId property in BprTrxIdSeed table....
		///	</i>
		/// <br/>
		///	</summary>
		///<value>This type is int</value>
		[DataObjectField(true, true, false)]
		[ReadOnly(false),
		 Bindable(BindableSupport.Yes), 
		 Description("")]
		[DataMember()]
		public virtual int TrxId
		{
			get
			{
				return entityData.TrxId;
			}
			set
			{
				// If the value hasn't changed then just return immediately.
				if(this.entityData.TrxId == value)
				{
					return;
				}
				// If we get to this point then it is safe to assume that the property is changing to a new value i.e. dirty.
				this.OnColumnChanging(BprTrxIdSeedColumn.TrxId, this.entityData.TrxId);
				

				this.entityData.TrxId = value;
				// Keeps the cached key object in step with the column, so EntityId.TrxId reports
				// the new value without being rebuilt.
				this.EntityId.TrxId = value;

				// The state moves from Unchanged to Changed only. Added and Deleted are left as
				// they are, so an unsaved record still inserts. While deserializing, the state is
				// not touched at all.
				if(!_deserializing &&  this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				// Raise the BprTrxIdSeedChanged event
				this.OnColumnChanged(BprTrxIdSeedColumn.TrxId, this.entityData.TrxId);
				// Raise the Property PropertyChanged event
				this.OnPropertyChanged("TrxId");
			}
		}
		
		///<summary>
		/// 
		///		This property maps to the database column: TrxDate
		///	<br/><br/>
		///	 <i>
		///		Get/Set value for TrxDate property in BprTrxIdSeed table....
		///	</i>
		/// <br/>
		///	</summary>
		///<value>This type is DateTime. This property is nullable.</value>
		[DataObjectField(false, false, true)]
		[Bindable(BindableSupport.Yes), 
		 Description("")]		[XmlElement(IsNullable=true)]
		[DataMember()]
		public virtual Nullable<DateTime> TrxDate
		{
			get
			{
				return entityData.TrxDate;
			}
			set
			{
				// Compare current value to new value to see if it's dirty
				if(this.entityData.TrxDate == value)
				{
					return;
				}
				// If we get to this point then it is safe to assume that the property is changing to a new value i.e. dirty.
				this.OnColumnChanging(BprTrxIdSeedColumn.TrxDate, this.entityData.TrxDate);
				

				this.entityData.TrxDate = value;
				if(!_deserializing &&  this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				// Raise the BprTrxIdSeedChanged event
				this.OnColumnChanged(BprTrxIdSeedColumn.TrxDate, this.entityData.TrxDate);
				// Raise the Property PropertyChanged event
				this.OnPropertyChanged("TrxDate");
			}
		}
		
		///<summary>
		/// 
		///		This property maps to the database column: UsrId
		///	<br/><br/>
		///	 <i>
		///		Get/Set value for UsrId property in BprTrxIdSeed table....
		///	</i>
		/// <br/>
		///	</summary>
		///<value>This type is string.</value>
		[DataObjectField(false, false, true, 25)]
		[Bindable(BindableSupport.Yes), 
		 Description("")]		[XmlElement(IsNullable=true)]
		[DataMember()]
		public virtual string UsrId
		{
			get
			{
				return entityData.UsrId;
			}
			set
			{
				// Compare current value to new value to see if it's dirty
				if(this.entityData.UsrId == value)
				{
					return;
				}
				// If we get to this point then it is safe to assume that the property is changing to a new value i.e. dirty.
				this.OnColumnChanging(BprTrxIdSeedColumn.UsrId, this.entityData.UsrId);
				

				this.entityData.UsrId = value;
				if(!_deserializing &&  this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				// Raise the BprTrxIdSeedChanged event
				this.OnColumnChanged(BprTrxIdSeedColumn.UsrId, this.entityData.UsrId);
				// Raise the Property PropertyChanged event
				this.OnPropertyChanged("UsrId");
			}
		}
		#endregion Properties
	
		#region Validation
		/// <summary>
		/// Add Validation Rules.
		/// </summary>
		protected override void AddValidationRules()
		{			
			// Add Validation Rule specifying the handler for 'UsrId' and passing the required arguments
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UsrId", "Usr Id", 25));
		}
		
		#endregion
		
		#region Properties that do not map to underlying columns	
		/// <summary>
		/// Gets the name of the Generated Entity.
		/// </summary>
		/// <value>Type: <c>string</c></value>
		[Browsable(false),
		 XmlIgnore]
		public override string TableName
		{
			get
			{
				return "BprTrxIdSeed";
			}
		}
		
		/// <summary>
		/// Gets all column names as an array of strings.
		/// </summary>
		/// <value>Type: <c>string[]</c></value>
		[Browsable(false),
		 XmlIgnore]	
		public override string[] TableColumns
		{
			get 
			{ 
				return new string[] 
				{ 
					// Selects all columns 
					"TrxId",
					"TrxDate",
					"UsrId"
					 
				};
			}
		}
		#endregion
		
		#region Events
        #region CancelAddNew
        /// <summary>
        /// Event used for cancel  add new.
        /// </summary>
        [field: NonSerialized]	// don't serialize Event Registrations for Xml or Binary Serialization
        public event CancelAddNewEventHandler CancelAddNew;
        /// <summary>
        /// The handler used for cancel add new. 
        /// </summary>
        public delegate void CancelAddNewEventHandler(object sender, EventArgs e);		
        /// <summary>
        /// Called when [cancel  add new]. 
        /// </summary>
        public void OnCancelAddNew()
        {
            // When entity events are suppressed, the cancel-new notification is dropped and not
            // queued.
            if(this.SuppressEntityEvents) 
            {
                return;
            }
            CancelAddNewEventHandler handler = CancelAddNew;
            if(handler != null)
            {
                handler(this, EventArgs.Empty);			
            }
        }
        #endregion
        #endregion
        #region IEditableObject Members
        void IEditableObject.BeginEdit()
		{
			if(!inTxn)
			{			
				// Takes a snapshot only on the first BeginEdit. Nested or repeated calls inside
				// one edit keep the first backup, so CancelEdit always goes back to the state
				// before the edit began.
				this.backupData = this.entityData.Clone() as BprTrxIdSeedEntityData;
				inTxn = true;				
			}
		}
		void IEditableObject.CancelEdit()
		{
			if(inTxn)
			{	
				// The whole data block is swapped back, and EntityState goes with it because the
				// state lives inside entityData.
				this.entityData = this.backupData;
				this.backupData = null;
				inTxn = false;
				// A row that data binding added and then cancelled is taken out of its parent
				// collection. This mirrors the grid's cancel-new-row behaviour.
				if(this.bindingIsNew)
				{
					if(this.parentCollection != null)
					{
						this.parentCollection.Remove((BprTrxIdSeed) this);												
					}
				}
			}
		}
		void IEditableObject.EndEdit()
		{
			if(inTxn)
			{
				
				this.backupData = null;
				// A new bound row becomes Added only if something in it was changed. A new row
				// with no changes just loses its new-row flag and keeps its current state.
				if(this.IsDirty)
				{
					if(this.bindingIsNew)
					{
						this.EntityState = EntityState.Added;		
						this.bindingIsNew = false;
					}
					else if(this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;			
					}
				}
				// The new-row flag is cleared on every EndEdit, whether or not the row was dirty.
				this.bindingIsNew = false;
				this.inTxn = false;
			}
		}
		#endregion
		
		#region Parent Property for Databinding
		/// <summary>
		/// Gets/sets the parent collection for this particular entity.
		/// </summary>
		/// <value>The parent collection for this entity.</value>
		[Browsable(false), XmlIgnore()]
		public override object ParentCollection
		{
			get { return this.parentCollection; }
			set {  this.parentCollection = value as TList<BprTrxIdSeed>; }
		}
		#endregion
		#region Public Methods		
		/// <summary>
		/// Propogates notification that there are property changes pending.
		/// </summary>
		private void OnEntityChanged()
		{
			// only notification to the collection
			if(this.SuppressEntityEvents)
			{
				return;
			}
			// During an edit the collection is not notified. It is told about the change again
			// only when a later change happens outside an edit.
			if(!this.inTxn)
			{		
				if(this.parentCollection != null)
				{
					// notify the collection that an item has changed.
					this.parentCollection.EntityChanged(this as BprTrxIdSeed);
				}
			}
		}	
		
		/// <summary>
		/// Creates a new <see cref="BprTrxIdSeed"/> object.
		/// </summary>
		public virtual BprTrxIdSeed Copy()
		{	
			//shallow copy entity
			BprTrxIdSeed copy = new BprTrxIdSeed();
			// Events are suppressed while the fields are copied, so the copy does not raise column
			// events or notify a parent collection. Its state is set last, so the Changed marks
			// made by the setters are overwritten with the source's state.
			copy.SuppressEntityEvents = true;			
			copy.TrxId = this.TrxId;
			copy.TrxDate = this.TrxDate;
			copy.UsrId = this.UsrId;
			// A new entity's data starts as Added. The setters only move Unchanged to Changed, so
			// the state must be copied explicitly.
			copy.EntityState = this.EntityState;
			copy.SuppressEntityEvents = false;			
			return copy;
		}		
		
		/// <summary>
		/// Returns a copy (as Object).
		/// </summary>
		/// <remarks>The copy is shallow if the class doesn't supersede Copy()</remarks>
		public object Clone()
		{
			return (this.Copy());
		}

		/// <summary>
		///		Performs an Object.Clone() and returns the result (as Object).
		/// </summary>
		/// <param name="x">Object to make a copy of.</param>
		static public object MakeCopyOf(object x)
		{
			if (x == null) return null;  // special case
			
			if (x is ICloneable)
				return (((ICloneable) x).Clone());
			else
				throw new NotSupportedException("Object Does Not Implement the ICloneable Interface.");
		}

		///<summary>
		///	Performs a Deep Copy of the object.
		///</summary>
		///<remarks>
		///	Makes a deep copy of the BprTrxIdSeed Entity.
		///	<br/>
		///	<br/>
		///</remarks>
		public virtual BprTrxIdSeed DeepCopy()
		{
			return EntityHelper.Clone<BprTrxIdSeed>(this as BprTrxIdSeed);
		}
		
				
		/// <summary>
		///	Updates the object with it's original data.
		/// </summary>
		/// <remarks>
		///	This method will only work if the original data has been stored by <see cref="AcceptChanges"/>.
		/// </remarks>
		public override void CancelChanges()
		{
			((IEditableObject)this).CancelEdit();
			if(this._originalData != null)
			{
				// A clone is restored rather than the stored original itself, so the original
				// stays untouched and the entity can be cancelled again.
				BprTrxIdSeedBase.BprTrxIdSeedEntityData _tmpEntity = this._originalData.Clone() as BprTrxIdSeedBase.BprTrxIdSeedEntityData;				
				this.entityData = _tmpEntity;
			}
		}
		
		///<summary>
		/// 
		///	Accepts the changes made to this object.
		///	
		/// </summary>
		/// <remarks>
		///	EntityBase.EntityState is set to 'Unchanged'.
		/// <br/>
		/// <br/>
		///	This method also stores a copy of the current data as the original data.
		/// </remarks>
		public override void AcceptChanges()
		{
			// Set EntityState back to Unchanged
			base.AcceptChanges();
			
			// reset data
			this._originalData = null;
			// A clone is stored so that later edits to entityData do not change the baseline used
			// by IsPropertyChanged and HasDataChanged.
			this._originalData = this.entityData.Clone() as BprTrxIdSeedEntityData;
		}
		
		/// <summary>
		/// Checks to see if the specified Column value has changed against 
		/// the value stored in the database. Assumes ValidateOriginalData = True.
		/// </summary>
		/// <param name="column"><see cref="BprTrxIdSeedColumn"/> to check for changes against.</param>		
		/// <returns>Bool</returns>
		public bool IsPropertyChanged(BprTrxIdSeedColumn column)
		{
			switch(column)
			{					
				case BprTrxIdSeedColumn.TrxId:
					// These comparisons read _originalData. Before the first AcceptChanges it is
					// null, and calling this method then throws.
					return !(this.entityData.TrxId == this._originalData.TrxId);
				case BprTrxIdSeedColumn.TrxDate:
					return !(this.entityData.TrxDate == this._originalData.TrxDate);
				case BprTrxIdSeedColumn.UsrId:
					return !(this.entityData.UsrId == this._originalData.UsrId);
				default:
					return false;
			}
		}

		/// <summary>
		/// Checks to see if any values have changed against 
		/// the values stored in the database. Assumes ValidateOriginalData = True.
		/// </summary>		
		/// <returns>Bool</returns>
		public bool HasDataChanged()
		{
			// Like IsPropertyChanged, this needs AcceptChanges to have run at least once.
			return false 
                        || (this.entityData.TrxId != this._originalData.TrxId)
		        || (this.entityData.TrxDate != this._originalData.TrxDate)
		        || (this.entityData.UsrId != this._originalData.UsrId);
		}
		
		/// <summary>
		/// Determines if this instance is equal to obj.
		/// </summary>		
		/// <param name="Object1">The object to compare to.</param>	
		/// <returns>A bool indicating equality.</returns>
		public override bool Equals(object Object1)
		{
			// Equality compares field values, not references, and ignores EntityState.
			return (Object1 is BprTrxIdSeedBase) && Equals(this, (BprTrxIdSeedBase)Object1);
		}
		
		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>		
		/// <returns>A hash code for the current Object.</returns>
		public override int GetHashCode()
		{
			// A null date or user hashes as an empty string. This matches Equals, which treats two
			// nulls as equal. The hash depends on mutable fields, so changing an entity that is
			// already in a hashed collection makes it unfindable there.
			return this.TrxId.GetHashCode() ^ (!this.TrxDate.HasValue ? String.Empty : this.TrxDate.ToString()).GetHashCode() ^ (this.UsrId == null ? String.Empty : this.UsrId.ToString()).GetHashCode();
		}
		
		/// <summary>
		/// Determines if this instance is equal to a <see cref="BprTrxIdSeed"/> object.
		/// </summary>
		/// <param name="toObject">The object to compare to.</param>
		/// <returns>A bool indicating equality.</returns>
		public virtual bool Equals(BprTrxIdSeedBase toObject)
		{
			if (toObject == null) return false;
			
			return Equals(this, toObject);
		}
		
		/// <summary>
		/// Compares this <see cref="BprTrxIdSeedBase"/> instance to another <see cref="BprTrxIdSeed"/> object.
		/// </summary>
		/// <remarks>
		/// Only compares the current database values for this instance.
		/// </remarks>
		/// <param name="Object1">This instance of <c>BprTrxIdSeed</c>.</param>
		/// <param name="Object2">The <c>BprTrxIdSeed</c> to compare this instance to.</param>
		/// <returns>A bool indicating success.</returns>
		public static bool Equals(BprTrxIdSeedBase Object1, BprTrxIdSeedBase Object2)
		{
			if(Object1 == null && Object2 == null)
			{
				return true;
			}
			else if((Object1 == null ^ Object2 == null))
			{
				return false;
			}
			
			bool equal = true;
			// Every field is checked even after a mismatch is found. The result is the same either
			// way, because equal is never set back to true.
			if(Object1.TrxId != Object2.TrxId) equal = false;
			if((Object1.TrxDate == null) && (Object2.TrxDate != null))
			{
				equal = false;
			}
			else if ((Object1.TrxDate != null) && (Object2.TrxDate == null))
			{
				equal = false;
			}
			else if (Object1.TrxDate != null && Object2.TrxDate != null)
			{
				if(Object1.TrxDate != Object2.TrxDate)
				{
					equal = false;
				}
			}
			
			if(Object1.UsrId == null && Object2.UsrId != null)
			{
				equal = false;
			}
			else if(Object1.UsrId != null && Object2.UsrId == null)
			{
				equal = false;
			}
			else if (Object1.UsrId != null && Object2.UsrId != null)
			{
				if(Object1.UsrId != Object2.UsrId)
				{
					equal = false;
				}
			}			
			return equal;
		}       
		#endregion
		
		#region Properties that do not map to underlying columns
		private System.ComponentModel.ISite _site;
		#endregion
		
		#region ISite Members
		/// <summary>
		/// Gets or sets the site of the <see cref="IComponent"/>.
		/// </summary>
		/// <value>A <see cref="ISite"/> object representing the site of the entity. <c>null</c> if the entity is not associated with an <see cref="IContainer"/> or is not sited.</value>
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
		#endregion
		#region IDisposable Members	
		/// <summary>
		/// Raised when the Entity is Disposed.
		/// </summary>
		[field:NonSerialized]
		public event EventHandler Disposed;
		
		/// <summary>
		/// Releases all resources used by the <see cref="BprTrxIdSeed"/> object.
		/// </summary>
		public virtual void Dispose()
		{
			// The parent collection is released before Disposed is raised, so handlers no longer
			// see a parent.
			this.parentCollection = null;
			
			// Invoke the Disposing method
			Dispose(true);
			//Done to prevent FXCop warning CA1816 Dispose Methods 
			// should call GC.SuppressFinalize:  BprTrxIdSeed Implements IDisposable via EntityBase which implements IDisposable
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Allows an <see cref="BprTrxIdSeed"/> object to attempt to free resources and perform other cleanup operations before the <see cref="BprTrxIdSeed"/> is reclaimed by garbage collection.
		/// </summary>
		/// <param name="disposing">Determines whether the object is being finalized in the Finalize method or Disposed in the Dispose method</param>
		protected virtual void Dispose(bool disposing)
		{
            if(disposing)
            {
                EventHandler handler = this.Disposed;
                if(handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
		}
		#endregion
		#region EntityId Property and Foreign Key Properties
		///<summary>
		///	EntityId.
		///</summary>
		///<remarks>
		///	This is the 'complex' Primary Key for the database table.
		///</remarks>
		[XmlIgnore]		
		public virtual BprTrxIdSeedKey EntityId 
        {
			get 
            {
                if(_entityId == null)
                {
                    // The key is created lazily from the current TrxId and is bound to this
                    // entity. After that, the TrxId setter keeps it in step.
                    _entityId = new BprTrxIdSeedKey(this); 
                }
                return _entityId;
            }
			set
			{
				// The key is bound back to this entity, so setting TrxId on the key also updates
				// the entity.
				if (value != null) value.Entity = this;
				_entityId = value;
			}
		}
		#endregion
		
		#region Entity State / Entity Key 		
		/// <summary>
		/// Gets the current <see cref="EntityState"/> instance.
		/// </summary>
		/// <value>The current state of the entity.</value>
		[Browsable(false), XmlIgnore()]
		public override EntityState EntityState
		{
			get { return this.entityData.EntityState; }
			set { this.entityData.EntityState = value; }
		}
			
		///<summary>
		/// 
		///	The unique identifier for the entity.
		///	
		/// </summary>
		/// <remarks>
		/// The EntityTrackingKey is a string representation of the values of the Primary Key fields.
		/// <br/>
		/// Example: BprTrxIdSeed|12
		/// </remarks>
		/// <value>
		///	The EntityTrackingKey.
		/// </value>
		[XmlIgnore()]
		public override string EntityTrackingKey
		{
			get
			{
				if(this.entityTrackingKey == null)
				{
					// The key is built once and cached. Later changes to TrxId do not update it.
					// Example: TrxId 12 gives "BprTrxIdSeed|12".
					this.entityTrackingKey = new System.Text.StringBuilder("BprTrxIdSeed").Append("|").Append(this.TrxId.ToString()).ToString();
				}
				return this.entityTrackingKey;
			}
			set
			{
				// Null is ignored, so an assigned key can be replaced but never cleared.
				if(value != null)
				{
					this.entityTrackingKey = value;
				}
			}
		}
		#endregion
		#region ToString
		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="BprTrxIdSeed"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="BprTrxIdSeed"/>.</returns>
		public override string ToString()
		{
			// Placeholder 4 is the runtime type name, and 3 is the line break after each field.
			return string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    @"{4}{3}- TrxId: {0}{3}- TrxDate: {1}{3}- UsrId: {2}{3}",
         						TrxId,
										TrxDate == null ? String.Empty : TrxDate.ToString(),
										UsrId == null ? String.Empty : UsrId.ToString(),
										System.Environment.NewLine,
										GetType()	);
		}
		#endregion		

		#region Private Seriaization Methods
		///<summary>
		///	This method is called at the start of deserialization to initialize the entity.
		///</summary>
		[OnDeserializing()]
        private void Initialize_BeforeDeserializing(StreamingContext context)
        {
			// The flag keeps the setters from marking the entity Changed while fields are being
			// restored.
			this._deserializing= true;			
			this.entityData = new BprTrxIdSeedEntityData();
			this.backupData = null;
			// Validation rules are added again because constructors do not run during
			// deserialization.
			AddValidationRules();
			
		}

		///<summary>
		///	This method is called at the end of deserialization.
		///</summary>
		[OnDeserialized()]
		private void Initialize_Deserialized(StreamingContext context)
		{
			this._deserializing = false;			
		}
		#endregion
		#region EntityData
		///<summary>
		/// EntityData is a nested class that contains all the properties that may get 
		/// serialized for this entity. This keeps the metadata properties, such as <see cref="EntityState"/> 
		/// as well as the business properties all in one place.
		///</summary>
		[Serializable, EditorBrowsable(EditorBrowsableState.Never)]
		protected internal class BprTrxIdSeedEntityData : ICloneable
		{
			public int TrxId;
			public Nullable<DateTime> TrxDate;
			public string UsrId;
			/// <summary>
			///	Creates a shallow copy of this object.		
			/// </summary>
			public object Clone()
			{
				// This is a field-by-field copy. UsrId is a string, so sharing the reference is
				// harmless.
				return new BprTrxIdSeedEntityData()
					{
						TrxId = this.TrxId,
						TrxDate = this.TrxDate,
						UsrId = this.UsrId,
						EntityState = this.EntityState
										};
			}
		
			[Browsable(false), XmlIgnore()]
			public EntityState EntityState
			{
				get { return this.currentEntityState; }
				set { this.currentEntityState = value; }
			}
			
			/// <summary>
			/// New data blocks start as Added, so a newly constructed entity is treated as an
			/// insert.
			/// </summary>
			private EntityState currentEntityState = EntityState.Added;
		}
		#endregion
		
		#region IEntityId Members
		private BprTrxIdSeedKey _entityId;
		#endregion
		#region Events
		/// <summary>
		///	Raises the ColumnChanging event
		///</summary>
		///<param name="column"><see cref="BprTrxIdSeedColumn"/></param>
		public void OnColumnChanging(BprTrxIdSeedColumn column)
		{
			OnColumnChanging(column, null);
		}
		/// <summary>
		///	Raises the ColumnChanged event
		///</summary>
		///<param name="column"><see cref="BprTrxIdSeedColumn"/></param>
		public void OnColumnChanged(BprTrxIdSeedColumn column)
		{
			OnColumnChanged(column, null);
		}
		/// <summary>
		///	Raises the ColumnChanging event
		///</summary>
		///<param name="column"><see cref="BprTrxIdSeedColumn"/></param>
		public void OnColumnChanging(BprTrxIdSeedColumn column, object value)
		{
			// A tracked entity that is not Added stops being tracked on its first edit, unless the
			// manager is set to track changed entities. This runs before the SuppressEntityEvents
			// check, so Copy() and other suppressed writes still trigger it.
			if(this.IsEntityTracked && this.EntityState != JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Added && !EntityManager.TrackChangedEntities)
			{
				// This passes the cached key field rather than the EntityTrackingKey property. If
				// the key has never been read or set, the value passed is null.
				EntityManager.StopTracking(this.entityTrackingKey);
			}

			if(this.SuppressEntityEvents)
			{
				return;
			}
			BprTrxIdSeedEventHandler handler = this.ColumnChanging;
			if(handler != null)
				handler(this,new BprTrxIdSeedEventArgs(column, value));
		}
		/// <summary>
		///	Raises the ColumnChanged event
		///</summary>
		///<param name="column"><see cref="BprTrxIdSeedColumn"/></param>
		public void OnColumnChanged(BprTrxIdSeedColumn column, object value)
		{
			if(this.SuppressEntityEvents)
			{
				return;
			}
			BprTrxIdSeedEventHandler handler = this.ColumnChanged;
			if(handler != null)
				handler(this, new BprTrxIdSeedEventArgs(column, value));
			this.OnEntityChanged();
		}
		
		#endregion
	} // End Class

	#region BprTrxIdSeedEventArgs class
	/// <summary>
	/// Provides data for the <see cref="BprTrxIdSeed"/> events.
	/// </summary>
	public class BprTrxIdSeedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BprTrxIdSeedEventArgs"/> class.
		/// <param name="column"><see cref="BprTrxIdSeedColumn"/></param>
		/// </summary>
		public BprTrxIdSeedEventArgs(BprTrxIdSeedColumn column)
		{
			this.column = column;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="BprTrxIdSeedEventArgs"/> class.
		/// <param name="column"><see cref="BprTrxIdSeedColumn"/></param>
		/// <param name="value">The value of the specified <see cref="BprTrxIdSeedColumn"/>.</param>
		/// </summary>
		public BprTrxIdSeedEventArgs(BprTrxIdSeedColumn column, object value)
		{
			this.column = column;
			this.value = value;
		}
		
		/// <summary>
		/// The <see cref="BprTrxIdSeedColumn"/>.
		/// </summary>
		public BprTrxIdSeedColumn Column{ get{return this.column;}}

		/// <summary>
		/// The value of the specified <see cref="BprTrxIdSeedColumn"/>.
		/// </summary>
		public object Value{ get{return this.value;}}
		#region private vars
		private BprTrxIdSeedColumn column;
		private object value;
		#endregion
	}// End Class
	#endregion
	
	#region BprTrxIdSeedComparer class
	///<summary>
	/// Class to implement IComparer for BprTrxIdSeed column comparisons
	///</summary>
	public class BprTrxIdSeedComparer : System.Collections.Generic.IComparer<BprTrxIdSeed>
	{
		private BprTrxIdSeedColumn whichComparison;
		
		/// <summary>
		/// constructor
		/// </summary>
		public BprTrxIdSeedComparer()
		{
			this.whichComparison = BprTrxIdSeedColumn.TrxId;
		}
		/// <summary>
		/// constructor
		/// </summary>
		public BprTrxIdSeedComparer(BprTrxIdSeedColumn column)
		{
			this.whichComparison = column;
		}
		
		/// <summary>
		/// Determines whether two entities compare equal on the selected column.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public bool Equals(BprTrxIdSeed a, BprTrxIdSeed b)
		{
			// Two entities count as equal here when they match on the selected column only.
			// GetHashCode, however, hashes all fields, so the two do not agree when used together
			// as an equality comparer.
			return (this.Compare(a, b) == 0);
		}
		
		/// <summary>
		/// Returns the hash code of the entity.
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		public int GetHashCode(BprTrxIdSeed entity)
		{
			return entity.GetHashCode();
		}
		
		/// <summary>
		/// Compares two entities on the selected column.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public int Compare(BprTrxIdSeed a, BprTrxIdSeed b)
		{
			// The column enum's name is used as the property name for the comparison, so enum
			// member names must match the property names.
			EntityPropertyComparer comparer = new EntityPropertyComparer(this.whichComparison.ToString());
			return comparer.Compare(a, b);
		}
		
		/// <summary>
		/// WhichComparison Property
		/// </summary>
		/// <value>This type is <see cref="BprTrxIdSeedColumn"/></value>
		public BprTrxIdSeedColumn WhichComparison
		{
			get
			{
				return this.whichComparison;
			}
			set
			{
				this.whichComparison = value;
			}
		}		
	} // End Class
	#endregion

	#region BprTrxIdSeedKey class
	/// <summary>
	/// Wraps the unique identifier values for the <c>BprTrxIdSeed</c> component.	
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class BprTrxIdSeedKey : EntityKeyBase
	{	
		#region Private Members
		// member variable for the Entity property		
		private BprTrxIdSeedBase _entity;

		private int _trxId;		
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="BprTrxIdSeedKey"/> class.
		/// </summary>
		public BprTrxIdSeedKey()
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="BprTrxIdSeedKey"/> class.
		/// </summary>
		/// <param name="entity">The BprTrxIdSeed entity.</param>
		public BprTrxIdSeedKey(BprTrxIdSeedBase entity)
		{
			this.Entity = entity;
            if(entity != null)
            {
			TrxId = entity.TrxId;
            }

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BprTrxIdSeedKey"/> class.
		/// </summary>
		public BprTrxIdSeedKey(int trxId)
		{			
			this.TrxId = trxId; 
		}
		#endregion // End Constructors

        #region Properties
		/// <summary>
		/// The entity this key belongs to.
		/// </summary>
		public BprTrxIdSeedBase Entity
		{
			get{ return _entity; }
			set{ _entity = value; }
		}
		
		/// <summary>
		/// The TrxId key value.
		/// </summary>
		public int TrxId
		{
			get{ return _trxId; }
			set
			{
				// Writes through to the owning entity first. The entity's setter then writes back
				// to its EntityId, and the equal-value check there stops the loop from repeating.
				if(Entity != null)
				 	Entity.TrxId = value;
				_trxId = value;
			}
		}
		#endregion

		#region Methods
		#region Load methods

		/// <summary>
		/// 	Loads the values of the Primary Key properties from a collection of properties.
		/// </summary>
		/// <param name="values">The collection of values with the properties to load.</param>
		/// <remarks>
		///     Loads the values of the Primary Key properties from a collection of properties.
		///     <code>
		///     <para>IDictionary values = new Hashtable();</para>
		///     <para>entityKey.Load(values);</para>
		///     </code>
		///		This example loads all the Primary key properties in the <c>entityKey</c> instance from the collection and assumes there is one item in values with the following Key [TrxId].
		/// </remarks>
        public override void Load(System.Collections.IDictionary values)
        {
        	if(values != null)
            {			
				// A missing or null TrxId entry loads as 0.
				TrxId = (values["TrxId"] != null) ?	(int) EntityUtil.ChangeType(values["TrxId"], typeof(int)) : (int)0;
            }
        }

        #endregion
		#region ToDictionary

		/// <summary>
		/// 	Returns the property values in this instance in an <c>IDictionary</c> object.
		/// </summary>
		/// <remarks>
		///		Returns a collection of property names with property value.
		///     <code>
		///     <para>BprTrxIdSeedKey entityKey = new BprTrxIdSeedKey();</para>
		///		<para>System.Collections.IDictionary valueCollection =  entityKey.ToDictionary();</para>
		///     </code>
		///		This example returns only one item in valueCollection with the following Key [TrxId].
		/// </remarks>
        public override System.Collections.IDictionary ToDictionary()
        {
			// create a Hashtable and fill it with the key values
			System.Collections.IDictionary values = new System.Collections.Hashtable();
			values.Add("TrxId", this.TrxId);
			return values;
        }

        #endregion // End Methods
		#endregion

		#region To String
		///<summary>
		///	Provides a display of the Key.
		///</summary>
		public override string ToString()
		{
			return String.Format("TrxId: {0}{1}", TrxId, System.Environment.NewLine);
		}
		#endregion
	} // End Class
	#endregion
	
} // end namespace
