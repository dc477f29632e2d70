#region Using Directives
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Runtime.Serialization;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	///		Base class for the strongly typed entity BprSubProcess.
	///</summary>
	[Serializable]	
	[DataContract]	
	[DataObject]	
	[CLSCompliant(true)]
	public abstract class BprSubProcessBase: EntityBase, IBprSubProcess, IEntityId<BprSubProcessKey>, IEntity, IComparable, ICloneable, IEditableObject, IComponent, IDisposable, INotifyPropertyChanged
	{
        private BprSubProcessEntityData entityData;
    	/// <summary>
    	/// This holds the baseline from the last AcceptChanges. Until that call it is null.
    	/// </summary>
    	private BprSubProcessEntityData _originalData;
        /// <summary>
        /// This holds the snapshot for IEditableObject. It is null when no edit is in progress.
        /// </summary>
        private BprSubProcessEntityData backupData;
        private string entityTrackingKey;
    	[NonSerialized]//We won't be serializing the parent collection
        private TList<BprSubProcess> parentCollection;
		/// <summary>
		/// This is true between BeginEdit and EndEdit or CancelEdit, and it holds back parent
		/// collection notifications during that time.
		/// </summary>
		private bool inTxn = false;
		private ISite _site;
		private bool _deserializing;
	
		#region Initialize
		/// <summary>
	    /// Initializes the BprSubProcessBase class.
	    /// </summary>
	    public BprSubProcessBase()
		{
            entityData = new BprSubProcessEntityData();
            backupData = null;
		}
		
		/// <summary>
	    /// Initializes the BprSubProcessBase class.
	    /// </summary>
	    public BprSubProcessBase(int pngId, int proId, int versionId, string proDescription, byte[] proDefinition)
		{
            entityData = new BprSubProcessEntityData();
            backupData = null;
			this.PngId = pngId;
			this.ProId = proId;
			this.VersionId = versionId;
			this.ProDescription = proDescription;
			this.ProDefinition = proDefinition;
			
		}
		
		/// <summary>
	    /// Static factory method that creates a new instance of the <see cref="BprSubProcess"/> class.
	    /// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
		public static BprSubProcess CreateBprSubProcess(int pngId, int proId, int versionId, string proDescription, byte[] proDefinition)
		{
			BprSubProcess newBprSubProcess = new BprSubProcess();
			newBprSubProcess.PngId = pngId;
			newBprSubProcess.ProId = proId;
			newBprSubProcess.VersionId = versionId;
			newBprSubProcess.ProDescription = proDescription;
			newBprSubProcess.ProDefinition = proDefinition;
			return newBprSubProcess;
		}

		#endregion Initialize
		
		#region Properties
			
		///<summary>
		/// Gets or sets the PngId property. 
		///</summary>
		[DataMember]
		[Description(@"")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(true, false, false)]
		public virtual int PngId
		{
			get { return entityData.PngId; }
			set
			{
				// Assigning the current value returns early, so no events fire and the state is
				// not marked Changed.
				if (entityData.PngId == value)
				{
					return;
				}
				
				// The changing event carries the old value and the changed event carries the new
				// one. Both run before PropertyChanged is raised.
				OnColumnChanging(BprSubProcessColumn.PngId, entityData.PngId);
				this.entityData.PngId = value;
				// Changing a key column also writes through to the cached key object, so EntityId
				// keeps matching the entity's columns. The key's own setter writes back here, and
				// the equality check above is what stops that from looping.
				this.EntityId.PngId = value;
				// While deserializing, property setters must not mark the entity as Changed,
				// because they are restoring saved values and not making edits.
				if (!_deserializing)
				{
					// Only Unchanged moves to Changed, so an Added or Deleted entity keeps its
					// state after an edit.
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}
                OnColumnChanged(BprSubProcessColumn.PngId, this.entityData.PngId);
				OnPropertyChanged("PngId");
			}
		}		
		
		///<summary>
		/// Gets or sets the PngId property.
		///</summary>
		[Browsable(false)]
		[DataMember]
		public virtual int OriginalPngId
		{
			get { return this.entityData.OriginalPngId; }
			set { this.entityData.OriginalPngId = value; }
		}

			
		///<summary>
		/// Gets or sets the ProId property. 
		///</summary>
		[DataMember]
		[Description(@"")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(true, false, false)]
		public virtual int ProId
		{
			get { return entityData.ProId; }
			set
			{
				if (entityData.ProId == value)
				{
					return;
				}
				
				OnColumnChanging(BprSubProcessColumn.ProId, entityData.ProId);
				this.entityData.ProId = value;
				this.EntityId.ProId = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}
                OnColumnChanged(BprSubProcessColumn.ProId, this.entityData.ProId);
				OnPropertyChanged("ProId");
			}
		}		
		
		///<summary>
		/// Gets or sets the ProId property.
		///</summary>
		[Browsable(false)]
		[DataMember]
		public virtual int OriginalProId
		{
			get { return this.entityData.OriginalProId; }
			set { this.entityData.OriginalProId = value; }
		}

			
		///<summary>
		/// Gets or sets the VersionId property. 
		///</summary>
		[DataMember]
		[Description(@"")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(true, false, false)]
		public virtual int VersionId
		{
			get { return entityData.VersionId; }
			set
			{
				if (entityData.VersionId == value)
				{
					return;
				}
				
				OnColumnChanging(BprSubProcessColumn.VersionId, entityData.VersionId);
				this.entityData.VersionId = value;
				this.EntityId.VersionId = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}
                OnColumnChanged(BprSubProcessColumn.VersionId, this.entityData.VersionId);
				OnPropertyChanged("VersionId");
			}
		}		
		
		///<summary>
		/// Gets or sets the VersionId property.
		///</summary>
		[Browsable(false)]
		[DataMember]
		public virtual int OriginalVersionId
		{
			get { return this.entityData.OriginalVersionId; }
			set { this.entityData.OriginalVersionId = value; }
		}

			
		///<summary>
		/// Gets or sets the ProDescription property. 
		///</summary>
		[DataMember]
		[Description(@"")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, false, 250)]
		public virtual string ProDescription
		{
			get { return entityData.ProDescription; }
			set
			{
				if (entityData.ProDescription == value)
				{
					return;
				}
				
				OnColumnChanging(BprSubProcessColumn.ProDescription, entityData.ProDescription);
				this.entityData.ProDescription = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}
                OnColumnChanged(BprSubProcessColumn.ProDescription, this.entityData.ProDescription);
				OnPropertyChanged("ProDescription");
			}
		}		
			
		///<summary>
		/// Gets or sets the ProDefinition property. 
		///</summary>
		[DataMember]
		[Description(@"")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, false)]
		public virtual byte[] ProDefinition
		{
			get { return entityData.ProDefinition; }
			set
			{
				// This compares array references and not their contents, so a new array with the
				// same bytes still counts as a change.
				if (entityData.ProDefinition == value)
				{
					return;
				}
				
				OnColumnChanging(BprSubProcessColumn.ProDefinition, entityData.ProDefinition);
				this.entityData.ProDefinition = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}
                OnColumnChanged(BprSubProcessColumn.ProDefinition, this.entityData.ProDefinition);
				OnPropertyChanged("ProDefinition");
			}
		}		
		
		#endregion Properties
		
		#region AddValidationRules
		/// <summary>
		/// Add validation rules for this entity.
		/// </summary>
		protected override void AddValidationRules()
		{
			// These rules mirror the column: the description must be non-null and at most 250
			// characters, matching the DataObjectField length, and the definition must be
			// non-null.
			ValidationRules.AddRule(CommonRules.NotNull, new ValidationRuleArgs("ProDescription", "Pro Description"));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("ProDescription", "Pro Description", 250));
			ValidationRules.AddRule(CommonRules.NotNull, new ValidationRuleArgs("ProDefinition", "Pro Definition"));
        }
		#endregion
		
		
		#region Table Metadata
		[Browsable(false)]
		[XmlIgnore]
		public override string TableName
		{
			get
			{
				return "BprSubProcess";
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public override string[] TableColumns
		{
			get
			{
				return new string[] 
				{
				"PngId", 
				"ProId", 
				"VersionId", 
				"ProDescription", 
				"ProDefinition"
				};
			}
		}
		#endregion Table Metadata
		
		#region Events
		
		#region CancelAddNew event
		/// <summary>
		/// Delegates the event when AddNew is cancelled
		/// </summary>
		public delegate void CancelAddNewEventHandler(object sender, EventArgs e);
		
		/// <summary>
		/// Event occurs when new item in EntityCollection is cancelled.
		/// </summary>
		[field: NonSerialized]
		public event CancelAddNewEventHandler CancelAddNew;
			
		/// <summary>
		/// Called to raise the <see cref="CancelAddNew"/> event
		/// </summary>
		public void OnCancelAddNew()
		{
			if (!this.SuppressEntityEvents)
			{
				CancelAddNewEventHandler handler = this.CancelAddNew;
				if (handler != null)
				{				
					handler(this, EventArgs.Empty);
				}				
			}
		}
		
		#endregion CancelAddNew event
		#endregion Events
		
		#region IEditableObject Members
		void IEditableObject.BeginEdit()
		{
			// Nested BeginEdit calls keep the first snapshot. Only one edit transaction is open at
			// a time.
			if (!inTxn)
			{
                // The snapshot is shallow. ProDefinition is shared with the backup, so changing
                // bytes in place survives CancelEdit.
                this.backupData = this.entityData.Clone() as BprSubProcessEntityData;
				inTxn= true;
			}
        }
		
		void IEditableObject.CancelEdit()
		{
			if (inTxn)
			{
                // This restores the snapshot taken by BeginEdit, including EntityState, because
                // EntityState lives in entityData.
                this.entityData = this.backupData;
                this.backupData = null;
				inTxn = false;
				
				// A row that was added through binding and then cancelled is taken out of its
				// collection again.
				if (bindingIsNew && parentCollection != null)
				{
					parentCollection.Remove((BprSubProcess)this);
				}
			}
        }
		
		void IEditableObject.EndEdit()
		{
			if (inTxn)
			{
                this.backupData = null;

                // A row added through binding becomes Added only if it was edited. bindingIsNew is
                // cleared either way when the edit ends.
                if(this.IsDirty)
                {
                    if (bindingIsNew)
                    {
                        this.EntityState = EntityState.Added;
                        bindingIsNew = false;
                    }
                    else if (this.EntityState == EntityState.Unchanged)
                    {
                        this.EntityState = EntityState.Changed;
                    }
                }
                
                bindingIsNew = false;
                inTxn = false;
			}
        }
		#endregion
		
		#region IEntity<BprSubProcess> Members

        /// <summary>
        /// This property is used to when serializing instances of this class.
        /// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public override object ParentCollection
		{
			get { return parentCollection; }
			set { parentCollection = value as TList<BprSubProcess>; }
		}

        private void OnEntityChanged()
        {
            //Notify the parent collection that an item in the list as changed
            // This should update the tracking key if the PK was modified
            // Most entity list classes suppress entity list events
            if (!SuppressEntityEvents && !inTxn && (parentCollection != null))
            {
                parentCollection.EntityChanged(this as BprSubProcess);
            }
        }
		
		/// <summary>
		/// This is a shallow copy. The new entity shares the ProDefinition array and is not added
		/// to any parent collection.
		/// </summary>
		public virtual BprSubProcess Copy()
		{
			//shallow copy entity
			
			BprSubProcess newBprSubProcess = new BprSubProcess();
			// Events are suppressed while the fields are copied, so the copy raises no column
			// events and does not notify any collection. EntityState is copied last, which
			// overrides the Changed state that the setters leave behind.
			newBprSubProcess.SuppressEntityEvents = true;
	
			newBprSubProcess.PngId = this.PngId;
			newBprSubProcess.OriginalPngId = this.OriginalPngId;
			newBprSubProcess.ProId = this.ProId;
			newBprSubProcess.OriginalProId = this.OriginalProId;
			newBprSubProcess.VersionId = this.VersionId;
			newBprSubProcess.OriginalVersionId = this.OriginalVersionId;
			newBprSubProcess.ProDescription = this.ProDescription;
			newBprSubProcess.ProDefinition = this.ProDefinition;
			newBprSubProcess.EntityState = this.EntityState;
			newBprSubProcess.SuppressEntityEvents = false;
			return newBprSubProcess;
		}

		#endregion
		
		#region ICloneable Members
		
		/// <summary>
        /// Returns a new instance that is a copy of the current instance.
        /// </summary>
        /// <returns>A new instance that is a copy of the current instance.</returns>
        public object Clone()
		{
			return this.Copy();
		}

        /// <summary>
        /// Make a copy of the object
        /// </summary>
        public static object MakeCopyOf(object x)
        {
            // A null input gives null. An object that does not implement ICloneable throws
            // NotSupportedException.
            if (x == null) 
                return null;
            
            // If it's an IClonable type, use that
            if(x is ICloneable)
                return ((ICloneable)x).Clone();
            
            throw new NotSupportedException("Object Does Not Implement the ICloneable Interface.");
        }

		#endregion
		
		#region DeepCopy Method
		/// <summary>
		/// Creates a deep copy using reflection.
		/// </summary>
		public virtual BprSubProcess DeepCopy()
		{
			return EntityHelper.Clone<BprSubProcess>(this as BprSubProcess);
		}
		
		#endregion DeepCopy Method
			
		#region Data Properties
		/// <summary>
		/// Cancels any modifications to the data of this instance since the 
        /// last AcceptChanges call.
		/// </summary>
		public override void CancelChanges()
		{
			((IEditableObject)this).CancelEdit();
			if (this._originalData != null)
			{
                // This restores a clone and not the original itself, so that later edits cannot
                // change the accepted snapshot.
                this.entityData = this._originalData.Clone() as BprSubProcessEntityData;
			}
		}
		#endregion
		
		#region AcceptChanges Method
		/// <summary>
        /// Commits all the changes made to this instance.
        /// </summary>
        public override void AcceptChanges()
        {
        	// The base call runs first, then the current values become the baseline that
        	// IsPropertyChanged and HasDataChanged compare against.
        	base.AcceptChanges();
        	
            this._originalData = null;
            this._originalData = this.entityData.Clone() as BprSubProcessEntityData;
        }
		#endregion  AcceptChanges Method
		
		

		#region Changed Column Properties
		
		/// <summary>
		///This function is used to check if the passed in property value is different then what is contained in the database
		/// </summary>		
		public bool IsPropertyChanged(BprSubProcessColumn column)
		{
			switch(column)
			{
				case BprSubProcessColumn.PngId:
					// These comparisons need AcceptChanges to have run at least once, or
					// _originalData is null. ProDefinition is compared by reference.
					return this.entityData.PngId != this._originalData.PngId;
				case BprSubProcessColumn.ProId:
					return this.entityData.ProId != this._originalData.ProId;
				case BprSubProcessColumn.VersionId:
					return this.entityData.VersionId != this._originalData.VersionId;
				case BprSubProcessColumn.ProDescription:
					return this.entityData.ProDescription != this._originalData.ProDescription;
				case BprSubProcessColumn.ProDefinition:
					return this.entityData.ProDefinition != this._originalData.ProDefinition;
				default:
					return false;
			}
		}
		/// <summary>
		///This function is used to check if the Entity object has changed in any way
		/// </summary>		
		public bool HasDataChanged()
		{
			// This has the same precondition as IsPropertyChanged: _originalData must be set
			// before it is called.
			if(this.entityData.PngId != this._originalData.PngId)
				return true;
			if(this.entityData.ProId != this._originalData.ProId)
				return true;
			if(this.entityData.VersionId != this._originalData.VersionId)
				return true;
			if(this.entityData.ProDescription != this._originalData.ProDescription)
				return true;
			if(this.entityData.ProDefinition != this._originalData.ProDefinition)
				return true;

			return false;
		}
		#endregion

		#region CompareFields
		public  override bool Equals(object Object1)
		{
			if (!(Object1 is BprSubProcessBase))
			{
				return false;
			}
			return Equals(this, (BprSubProcessBase)Object1);
		}		
		
		public override int GetHashCode()
		{
			// The array hash is based on reference, so equal bytes in different arrays hash
			// differently.
			return PngId.GetHashCode() ^ ProId.GetHashCode() ^ VersionId.GetHashCode() ^ (ProDescription == null ? string.Empty : ProDescription).GetHashCode() ^ (ProDefinition == null ? 0 : ProDefinition.GetHashCode());
		}
		
		/// <summary>
		/// Equals comparer.
		/// </summary>
		public virtual bool Equals(BprSubProcessBase toObject)
		{
			if (toObject == null)
			{
				return false;
			}
			return Equals(this, toObject);

		}			
		/// <summary>
		/// Comparer for object equality
		/// </summary>
		//This method uses a different signature to distinguish the method signatures
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1023:AvoidOverloadsInParameterLists")]
		public static bool Equals(BprSubProcessBase Object1, BprSubProcessBase Object2)
		{
			// Both null counts as equal, and exactly one null counts as not equal.
			if (Object1 == null && Object2 == null)
			{
				return true;
			}
			
			//test for one null
			if (!((Object1 == null) == (Object2 == null)))
			{
				return false;
			}
			// if you're still here both are valid object references
			
			bool areEqual = true;
			if (Object1.PngId != Object2.PngId) 
			{
				areEqual = false;
			}

			if (Object1.ProId != Object2.ProId) 
			{
				areEqual = false;
			}

			if (Object1.VersionId != Object2.VersionId) 
			{
				areEqual = false;
			}

			if (Object1.ProDescription != Object2.ProDescription) 
			{
				areEqual = false;
			}

			// ProDefinition is compared by reference, so two entities holding copies of the same
			// bytes are not equal.
			if (Object1.ProDefinition != Object2.ProDefinition) 
			{
				areEqual = false;
			}
			return areEqual;
		}
		#endregion
		
			
		#region IComparable Members
		/// <summary>
		/// Implementation of CompareTo
		/// </summary>
		public virtual int CompareTo(object obj)
		{
			throw (new NotSupportedException());
		}
		#endregion
		
		#region IComponent Members
		/// <summary>
		/// Gets or sets the site of the component.
		/// </summary>
		[XmlIgnore]
		[SoapIgnore]
		[Browsable(false)]
		public ISite Site
		{
			get { return _site; }
			set { _site = value;}
		}
		#endregion
		
		#region IDisposible members
	
		/// <summary>
		/// Fires when the object is disposed.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Disposed;
		
		/// <summary>
		/// Dispose the object.
		/// </summary>
		public virtual void Dispose()
		{
			this.parentCollection = null;
			
			// Call the Dispose method with True - all resources should be freed.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Dispose the object.
		/// </summary>
		/// <param name="disposing">True to dispose all resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			// If the caller is trying to dispose all resources
			if (disposing)
			{
				// Notify any event subscribers that the object is being disposed
				EventHandler handler = Disposed;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}		
		}  
		#endregion	
		
		#region IEntityId<BprSubProcess> Members
		private BprSubProcessKey _entityId;

		/// <summary>
		/// Gets or sets a reference to the underlying Entity's Primary Key EntityId object.
		/// </summary>
		[XmlIgnore]
		public virtual BprSubProcessKey EntityId
		{
			get
			{
				// The key is created lazily from the current column values. Later key-column
				// setters keep it in sync.
				if(_entityId == null)
				{
					_entityId = new BprSubProcessKey(this);
				}
				return _entityId;
			}
			set
			{
				// Assigning a key binds it to this entity, so that key edits write through to the
				// entity's columns.
				if (value != null)
				{
					value.Entity = this;
				}
				_entityId = value;
			}
		}
		#endregion
		
		#region IEntityPersistent Members

		/// <summary>
		/// Gets/Sets the PersistenceState for this object
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
	    public override EntityState EntityState
		{
			get { return this.entityData.EntityState; }
			set { this.entityData.EntityState = value; }
        }

		[XmlIgnore]
		public override string EntityTrackingKey
		{
            get
			{
				// The key is built once and cached, and it is not rebuilt when the key columns
				// change. For example, PngId 3, ProId 7 and VersionId 2 give
				// "BprSubProcess|3|7|2".
				if (this.entityTrackingKey == null)
				{
					this.entityTrackingKey = new StringBuilder("BprSubProcess")
					.Append("|").Append(this.PngId.ToString())
					.Append("|").Append(this.ProId.ToString())
					.Append("|").Append(this.VersionId.ToString()).ToString();
				}
				return this.entityTrackingKey;
			}
			set
			{
                // A null assignment is ignored and keeps the current key.
                if (value != null)
                {
                    entityTrackingKey = value;
                }
			}
		}
		#endregion

		#region Misc Methods
		/// <summary>
		/// Creates a human readable string containing the properties of the BprSubProcess entity.
		/// </summary>
		/// <returns>
		/// A string containing the properties in a human readable format.
		/// </returns>
		public override string ToString()
		{
			// The arguments are PngId {0}, ProId {1}, VersionId {2}, ProDescription {3} and
			// ProDefinition {4}. {5} is the line break and {6} is the runtime type name, which
			// goes first.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture,
			 @"{6}{5}- PngId: {0}{5}- ProId: {1}{5}- VersionId: {2}{5}- ProDescription: {3}{5}- ProDefinition: {4}{5}"
			, PngId
				, ProId
				, VersionId
				, ProDescription
				, ProDefinition
				, Environment.NewLine
                , this.GetType());
		}
		#endregion Methods

		#region Serialization
		/// <summary>
		/// Prepares the entity data before deserialization.
		/// </summary>
		[OnDeserializing]
		private void Initialize_BeforeDeserializing(StreamingContext context)
		{
			// Serializers skip constructors, so fresh data and validation rules are set up here,
			// and the flag blocks state changes while the fields are restored.
			_deserializing = true;
			entityData = new BprSubProcessEntityData();
			backupData = null;
			AddValidationRules();
		}

		/// <summary>
		/// Marks the end of deserialization.
		/// </summary>
		[OnDeserialized]
		private void Initialize_Deserialized(StreamingContext context)
		{
			_deserializing = false;
		}
		#endregion Serialization
        
        #region ColumnChangeEvents

        [field: NonSerialized]
        public event BprSubProcessEventHandler ColumnChanging;
        [field: NonSerialized]
        public event BprSubProcessEventHandler ColumnChanged;

        /// <summary>
        /// Fires the ColumnChanging event when a column value is changing.
        /// </summary>
        public void OnColumnChanging(BprSubProcessColumn column)
        {
            this.OnColumnChanging(column, null);
        }

        /// <summary>
        /// Fires the ColumnChanged event when a column value has been changed.
        /// </summary>
        public void OnColumnChanged(BprSubProcessColumn column)
        {
			this.OnColumnChanged(column, null);
        }
		
        public void OnColumnChanging(BprSubProcessColumn column, object value)
        {
            // Editing an entity that is tracked and not newly added stops tracking it, unless the
            // manager keeps changed entities tracked. This uses the cached tracking key.
            if (this.IsEntityTracked
                && this.EntityState != EntityState.Added
                && !EntityManager.TrackChangedEntities)
            {
                EntityManager.StopTracking(this.entityTrackingKey);
            }
			
			if (!SuppressEntityEvents)
			{
				BprSubProcessEventHandler handler = this.ColumnChanging;
				if (handler != null)
				{
                    handler(this, new BprSubProcessEventArgs(column, value));
				}
			}
        }

        public void OnColumnChanged(BprSubProcessColumn column, object value)
        {
			if (!SuppressEntityEvents)
			{           
				BprSubProcessEventHandler handler = this.ColumnChanged;
				if (handler != null)
				{
                    handler(this, new BprSubProcessEventArgs(column, value));
				}	
				// The parent collection is notified only when events are not suppressed.
				OnEntityChanged();			
			}
        }
		#endregion

		#region BprSubProcessEntityData
		/// <summary>
		/// Holds the values of a BprSubProcess entity.
		/// </summary>
		[Serializable]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal class BprSubProcessEntityData : ICloneable
		{
			public int PngId;
			public int OriginalPngId;
			public int ProId;
			public int OriginalProId;
			public int VersionId;
			public int OriginalVersionId;
			/// <summary>
			/// New data starts with an empty description, an empty definition and the Added state,
			/// so a new entity passes the not-null rules and counts as new.
			/// </summary>
			public string ProDescription = string.Empty;
			public byte[] ProDefinition = new byte[0];
			private EntityState currentEntityState = EntityState.Added;

			/// <summary>
			/// Initializes a new instance of the BprSubProcessEntityData class.
			/// </summary>
			public BprSubProcessEntityData()
			{
			}

			/// <summary>
			/// Creates a copy of the values.
			/// </summary>
			public object Clone()
			{
				BprSubProcessEntityData copy = new BprSubProcessEntityData();
				copy.PngId = this.PngId;
				copy.OriginalPngId = this.OriginalPngId;
				copy.ProId = this.ProId;
				copy.OriginalProId = this.OriginalProId;
				copy.VersionId = this.VersionId;
				copy.OriginalVersionId = this.OriginalVersionId;
				copy.ProDescription = this.ProDescription;
				// The array reference is shared between the copy and the original, and not
				// duplicated.
				copy.ProDefinition = this.ProDefinition;
				copy.EntityState = this.EntityState;
				return copy;
			}

			/// <summary>
			/// Gets or sets the state of the entity.
			/// </summary>
			[Browsable(false)]
			[XmlIgnore]
			public EntityState EntityState
			{
				get { return currentEntityState; }
				set { currentEntityState = value; }
			}
		}
		#endregion BprSubProcessEntityData
	}

	#region BprSubProcessEventArgs class
	/// <summary>
	/// Provides data for the ColumnChanging and ColumnChanged events.
	/// </summary>
	public class BprSubProcessEventArgs : EventArgs
	{
        private BprSubProcessColumn column;
		private object value;
		
		/// <summary>
        /// Initializes a new instance of the BprSubProcessEventArgs class.
        /// </summary>
		public BprSubProcessEventArgs(BprSubProcessColumn column)
		{
			this.column = column;
		}
		
		/// <summary>
        /// Initializes a new instance of the BprSubProcessEventArgs class.
        /// </summary>
		public BprSubProcessEventArgs(BprSubProcessColumn column, object value)
		{
			this.column = column;
			this.value = value;
		}
		
        /// <summary>
        /// The Column that has changed
        /// </summary>
		public BprSubProcessColumn Column
		{ 
		    get {return column;}
		}

        /// <summary>
        /// The New data for the column.
        /// </summary>
		public object Value
		{ 
		    get {return value;}
		}
	}
	#endregion

	#region BprSubProcessComparer
	/// <summary>
	/// A BprSubProcess Comparer that can compare two BprSubProcess objects.
	/// </summary>
	public class BprSubProcessComparer : System.Collections.Generic.IComparer<BprSubProcess>
	{
		private BprSubProcessColumn whichComparison;

		/// <summary>
		/// Initializes a new instance of the BprSubProcessComparer class.
		/// </summary>
		public BprSubProcessComparer() { this.whichComparison = BprSubProcessColumn.PngId; }

		/// <summary>
		/// Initializes a new instance of the BprSubProcessComparer class.
		/// </summary>
		public BprSubProcessComparer(BprSubProcessColumn column)
		{
			this.whichComparison = column;
		}

		/// <summary>
		/// Compare entities for equality on the selected column.
		/// </summary>
		public bool Equals(BprSubProcess a, BprSubProcess b)
		{
			return this.Compare(a, b) == 0;
		}
		
		/// <summary>
		/// GetHashCode
		/// </summary>
		public int GetHashCode(BprSubProcess entity)
		{
			// This uses the entity hash, which covers all columns, and not only the selected one.
			// It also throws on a null entity.
			return entity.GetHashCode();
		}
		
		
		/// <summary>
		/// IComparer&lt;BprSubProcess&gt; Members
		/// </summary>
		public int Compare(BprSubProcess a, BprSubProcess b)
		{
			// The comparison goes by the property whose name matches the selected column. The
			// default column is the enum's first column, PngId.
			EntityPropertyComparer entityPropertyComparer = new EntityPropertyComparer(this.whichComparison.ToString());
			return entityPropertyComparer.Compare(a, b);
		}
		
		/// <summary>
		/// Gets or sets the Column to query for the comparison.
		/// </summary>
		public BprSubProcessColumn WhichComparison
		{
			get { return whichComparison; }
			set { whichComparison = value; }
		}
	}
	#endregion

	#region BprSubProcessKey class
	/// <summary>
	/// Wraps the unique identifier values for the <c>BprSubProcess</c> entity.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class encapsulates the unique identifier(s) associated with the <see cref="BprSubProcess"/> entity.
	/// After creating or loading an instance of the <see cref="BprSubProcess"/> entity, you can get an 
	/// <see cref="BprSubProcessKey"/> instance from the <see cref="BprSubProcessBase.EntityId"/> property.
	/// </para>
	/// </remarks>
	[Serializable]
	[CLSCompliant(true)]
	public class BprSubProcessKey: EntityKeyBase
	{
        private BprSubProcessBase _entity = null;
		private int _pngId;
		private int _proId;
		private int _versionId;
		
		#region Constructors
		/// <summary>
		/// Creates a new <see cref="BprSubProcessKey"/> instance.
		/// </summary>
		public BprSubProcessKey()
		{
		}
		
		/// <summary>
		/// Creates a new <see cref="BprSubProcessKey"/> instance.
		/// </summary>
		public BprSubProcessKey(BprSubProcessBase entity)
		{
			this.Entity = entity;
			if(entity != null)
			{
				this.PngId = entity.PngId;
				this.ProId = entity.ProId;
				this.VersionId = entity.VersionId;
			}
		}
		
		/// <summary>
		/// Creates a new <see cref="BprSubProcessKey"/> instance.
		/// </summary>
		public BprSubProcessKey(int pngId, int proId, int versionId)
		{
			this.PngId = pngId;
			this.ProId = proId;
			this.VersionId = versionId;
		}
		#endregion Constructors
	
		#region Properties
		/// <summary>
		///		Gets or Sets the Entity.
		/// </summary>
		public BprSubProcessBase Entity
		{
			get { return this._entity; }
			set { this._entity = value; }
		}

	    /// <summary>
		///		Gets or Sets PngId.
		/// </summary>
		public int PngId
		{
			get { return this._pngId; }
			set 
			{ 
				// When the key is bound to an entity, it pushes the value into the entity first.
				// The entity setter then writes back through EntityId.
				if(this.Entity != null)
				{
					this.Entity.PngId = value;
				}
				_pngId = value; 
			}
		}
	    /// <summary>
		///		Gets or Sets ProId.
		/// </summary>
		public int ProId
		{
			get { return this._proId; }
			set 
			{ 
				if(this.Entity != null)
				{
					this.Entity.ProId = value;
				}
				_proId = value; 
			}
		}
	    /// <summary>
		///		Gets or Sets VersionId.
		/// </summary>
		public int VersionId
		{
			get { return this._versionId; }
			set 
			{ 
				if(this.Entity != null)
				{
					this.Entity.VersionId = value;
				}
				_versionId = value; 
			}
		}
		#endregion
		#region Methods
		
		#region Load
		/// <summary>
		/// Loads the primary key values from the supplied <see cref="T:System.Collections.IDictionary"/> instance.
		/// </summary>
		/// <param name="values">An <see cref="T:System.Collections.IDictionary"/> instance, where the Keys are the column names listed in the first constructor.</param>
		public override void Load(System.Collections.IDictionary values)
		{
			if(values != null)
			{
				// A missing or null dictionary entry sets that key part to 0. A null dictionary
				// leaves the key unchanged.
				this.PngId = (values["PngId"] != null) ? (int)EntityUtil.ChangeType(values["PngId"], typeof(int)) : 0;
				this.ProId = (values["ProId"] != null) ? (int)EntityUtil.ChangeType(values["ProId"], typeof(int)) : 0;
				this.VersionId = (values["VersionId"] != null) ? (int)EntityUtil.ChangeType(values["VersionId"], typeof(int)) : 0;
			}
		}
		#endregion
		
		#region ToDictionary
		/// <summary>
		/// Converts this object to a dictionary, where the column names are the Keys.
		/// </summary>
		/// <returns>An <see cref="T:System.Collections.IDictionary"/> instance, where the Keys are the column names listed in the first constructor.</returns>
		public override System.Collections.IDictionary ToDictionary ()
		{
			System.Collections.IDictionary values = new Hashtable();

			values.Add("PngId", this.PngId);
			values.Add("ProId", this.ProId);
			values.Add("VersionId", this.VersionId);

			return values;
		}
		#endregion
		
		/// <summary>
		/// Creates a human readable string containing the properties of the <see cref="BprSubProcessKey"/>.
		/// </summary>
		/// <returns>A string containing the properties in a human readable format.</returns>
		public override string ToString ()
		{
			return string.Format(@"PngId: {0}{3}ProId: {1}{3}VersionId: {2}{3}", 
				this.PngId
				, this.ProId
				, this.VersionId
				, System.Environment.NewLine);
		}		
		#endregion Methods
	}
	#endregion
}
