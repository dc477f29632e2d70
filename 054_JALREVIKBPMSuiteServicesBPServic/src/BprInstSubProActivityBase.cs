/*
 * Holds one row of the BprInstSubProActivity table as a change-tracked entity that can be bound to
 * grids and lists, with five key columns (InsId, PngId, ProId, ActId, VersionId) forming a
 * composite key. Every column value lives in a nested data object, and the class can hold three of
 * them at once: the current values, a snapshot taken by AcceptChanges, and a backup taken by
 * IEditableObject.BeginEdit. IsPropertyChanged and HasDataChanged compare against the snapshot,
 * and CancelChanges restores it. Each column setter raises ColumnChanging, stores the value, moves
 * Unchanged to Changed, then raises ColumnChanged and PropertyChanged, and the owning collection
 * is notified as well. Because EntityState is stored inside the data object, restoring a snapshot
 * or backup also restores the tracking state.
 */
namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	#region Using Directives
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Runtime.Serialization;
	using System.Text;
	using System.Xml;
	using System.Xml.Serialization;
	using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;
	#endregion

	/// <summary>
	/// This class is the instance representation of the BprInstSubProActivity table in the database.
	/// </summary>
	[Serializable]
	[DataContract]
	[DataObject]
	[System.CLSCompliant(true)]
	public abstract class  BprInstSubProActivityBase : EntityBase, IBprInstSubProActivity
		, IEntityId<BprInstSubProActivityKey>, IEntity, ICloneable, IEditableObject, IComponent, IDisposable, INotifyPropertyChanged
	{	
		#region Variable Declarations
		/// <summary>
		/// Current column values and tracking state. Every property reads and writes here, and
		/// CancelEdit and CancelChanges replace this whole instance rather than editing it field by
		/// field.
		/// </summary>
		private BprInstSubProActivityBase.BprInstSubProActivityEntityData entityData;
		/// <summary>
		/// Snapshot cloned by AcceptChanges and null until then. IsPropertyChanged and
		/// HasDataChanged compare against it, and CancelChanges restores a clone of it.
		/// </summary>
		private BprInstSubProActivityBase.BprInstSubProActivityEntityData _originalData;
		/// <summary>
		/// Clone of entityData taken when an edit session starts, and used by CancelEdit to roll
		/// back. It is null outside a session.
		/// </summary>
		private BprInstSubProActivityBase.BprInstSubProActivityEntityData backupData;
		
		/// <summary>
		/// This is a key property which is used by EntityLocator returns entity tracking key which used for tracking entities.
		/// </summary>
		/// <remarks>
		/// The entityTrackingKey is unique each instance of the entityBase most derived entity object.
		/// </remarks>
		private string entityTrackingKey;
		
		/// <summary>
		/// Owning list. It receives each committed column change through OnEntityChanged, and
		/// CancelEdit removes a new row from it. It is not serialized, so a deserialized entity
		/// starts with no owner.
		/// </summary>
		[NonSerialized]
		private TList<BprInstSubProActivity> parentCollection;
		/// <summary>
		/// True between BeginEdit and EndEdit or CancelEdit. It makes repeated BeginEdit calls
		/// no-ops and holds back collection notices while the edit is open.
		/// </summary>
		private bool inTxn;
		private ISite _site;
		/// <summary>
		/// Composite key object, built lazily by EntityId. The key column setters copy their new
		/// values into it.
		/// </summary>
		private BprInstSubProActivityKey _entityId;
		/// <summary>
		/// Set only while deserializing, so that property setters run during that time do not move
		/// the state to Changed.
		/// </summary>
		private bool _deserializing;
		/// <summary>
		/// Raised before a column value is stored and carries the old value. Handlers are not
		/// serialized with the entity.
		/// </summary>
		[field: NonSerialized] public event BprInstSubProActivityEventHandler ColumnChanging;
		/// <summary>
		/// Raised after the value is stored and carries the new value. The parent collection is
		/// notified after it.
		/// </summary>
		[field: NonSerialized] public event BprInstSubProActivityEventHandler ColumnChanged;

		#endregion
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstSubProActivityBase"/> class.
		/// </summary>
		public BprInstSubProActivityBase()
		{
			// A fresh data object starts in the Added state, with UsrId empty and IspaDate at
			// DateTime.MinValue.
			this.entityData = new BprInstSubProActivityEntityData();
			this.backupData = null;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstSubProActivityBase"/> class with required parameters.
		/// </summary>
		public BprInstSubProActivityBase(System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 actId, System.Int32 versionId, System.Int32 ispaState, System.String usrId, System.DateTime ispaDate, System.Int32 ispaLock, System.String ispaUsrIdLock, System.Int32? ispaDue, System.Byte[] lockLog, System.Byte[] dueLog)
		{
			this.entityData = new BprInstSubProActivityEntityData();
			this.backupData = null;

			// These setters run the full change logic, but the state stays Added because only
			// Unchanged is promoted to Changed. No handlers or parent list can be attached yet, so
			// the events reach no one.
			this.InsId = insId;
			this.PngId = pngId;
			this.ProId = proId;
			this.ActId = actId;
			this.VersionId = versionId;
			this.IspaState = ispaState;
			this.UsrId = usrId;
			this.IspaDate = ispaDate;
			this.IspaLock = ispaLock;
			this.IspaUsrIdLock = ispaUsrIdLock;
			this.IspaDue = ispaDue;
			this.LockLog = lockLog;
			this.DueLog = dueLog;
		}
		/// <summary>
		/// Creates a new <see cref="BprInstSubProActivity"/> instance.
		/// </summary>
		public static BprInstSubProActivity CreateBprInstSubProActivity(System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 actId, System.Int32 versionId, System.Int32 ispaState, System.String usrId, System.DateTime ispaDate, System.Int32 ispaLock, System.String ispaUsrIdLock, System.Int32? ispaDue, System.Byte[] lockLog, System.Byte[] dueLog)
		{
			// Builds the concrete entity type rather than this abstract base. As with the
			// constructor, the entity is still Added after the assignments.
			BprInstSubProActivity newBprInstSubProActivity = new BprInstSubProActivity();
			newBprInstSubProActivity.InsId = insId;
			newBprInstSubProActivity.PngId = pngId;
			newBprInstSubProActivity.ProId = proId;
			newBprInstSubProActivity.ActId = actId;
			newBprInstSubProActivity.VersionId = versionId;
			newBprInstSubProActivity.IspaState = ispaState;
			newBprInstSubProActivity.UsrId = usrId;
			newBprInstSubProActivity.IspaDate = ispaDate;
			newBprInstSubProActivity.IspaLock = ispaLock;
			newBprInstSubProActivity.IspaUsrIdLock = ispaUsrIdLock;
			newBprInstSubProActivity.IspaDue = ispaDue;
			newBprInstSubProActivity.LockLog = lockLog;
			newBprInstSubProActivity.DueLog = dueLog;
			return newBprInstSubProActivity;
		}

		#endregion Constructors

		#region Properties
		
		/// <summary>
		/// DataObjectField marks this as a primary-key column that is neither an identity nor
		/// nullable. PngId, ProId, ActId and VersionId carry the same marking.
		/// </summary>
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(true, false, false)]
		[DataMember]
		public virtual System.Int32 InsId
		{
			get
			{
				return entityData.InsId;
			}
			
			set
			{
				// An equal value returns early, so assigning the same key again raises no events
				// and leaves the state alone.
				if (entityData.InsId == value)
				{
					return;
				}
				
				// ColumnChanging receives the old value and ColumnChanged the new one, so handlers
				// see both sides of the change.
				OnColumnChanging(BprInstSubProActivityColumn.InsId, entityData.InsId);
				this.entityData.InsId = value;
				// Keeps the composite key object in step with the column. Only the five key
				// setters do this; the other setters skip it.
				EntityId.InsId = value;
				// Only Unchanged moves to Changed, so Added and other states are kept. While
				// deserializing, the state is left untouched.
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.InsId, this.entityData.InsId);
				OnPropertyChanged("InsId");
			}
		}
		
		/// <summary>
		/// A separately stored copy of the key value. Its setter writes straight to the data object
		/// with no events, no key sync and no state change, and setting InsId does not update it.
		/// </summary>
		[Browsable(false)]
		[DataMember]
		public virtual System.Int32 OriginalInsId 
		{
			get	{ return this.entityData.OriginalInsId; }
			set { this.entityData.OriginalInsId = value; }
		}
		
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(true, false, false)]
		[DataMember]
		public virtual System.Int32 PngId
		{
			get
			{
				return entityData.PngId;
			}
			
			set
			{
				if (entityData.PngId == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.PngId, entityData.PngId);
				this.entityData.PngId = value;
				EntityId.PngId = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.PngId, this.entityData.PngId);
				OnPropertyChanged("PngId");
			}
		}
		
		[Browsable(false)]
		[DataMember]
		public virtual System.Int32 OriginalPngId 
		{
			get	{ return this.entityData.OriginalPngId; }
			set { this.entityData.OriginalPngId = value; }
		}
		
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(true, false, false)]
		[DataMember]
		public virtual System.Int32 ProId
		{
			get
			{
				return entityData.ProId;
			}
			
			set
			{
				if (entityData.ProId == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.ProId, entityData.ProId);
				this.entityData.ProId = value;
				EntityId.ProId = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.ProId, this.entityData.ProId);
				OnPropertyChanged("ProId");
			}
		}
		
		[Browsable(false)]
		[DataMember]
		public virtual System.Int32 OriginalProId 
		{
			get	{ return this.entityData.OriginalProId; }
			set { this.entityData.OriginalProId = value; }
		}
		
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(true, false, false)]
		[DataMember]
		public virtual System.Int32 ActId
		{
			get
			{
				return entityData.ActId;
			}
			
			set
			{
				if (entityData.ActId == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.ActId, entityData.ActId);
				this.entityData.ActId = value;
				EntityId.ActId = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.ActId, this.entityData.ActId);
				OnPropertyChanged("ActId");
			}
		}
		
		[Browsable(false)]
		[DataMember]
		public virtual System.Int32 OriginalActId 
		{
			get	{ return this.entityData.OriginalActId; }
			set { this.entityData.OriginalActId = value; }
		}
		
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(true, false, false)]
		[DataMember]
		public virtual System.Int32 VersionId
		{
			get
			{
				return entityData.VersionId;
			}
			
			set
			{
				if (entityData.VersionId == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.VersionId, entityData.VersionId);
				this.entityData.VersionId = value;
				EntityId.VersionId = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.VersionId, this.entityData.VersionId);
				OnPropertyChanged("VersionId");
			}
		}
		
		[Browsable(false)]
		[DataMember]
		public virtual System.Int32 OriginalVersionId 
		{
			get	{ return this.entityData.OriginalVersionId; }
			set { this.entityData.OriginalVersionId = value; }
		}
		
		/// <summary>
		/// Non-key columns follow the same sequence as the key setters but do not touch EntityId.
		/// </summary>
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(false, false, false)]
		[DataMember]
		public virtual System.Int32 IspaState
		{
			get
			{
				return entityData.IspaState;
			}
			
			set
			{
				if (entityData.IspaState == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.IspaState, entityData.IspaState);
				this.entityData.IspaState = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.IspaState, this.entityData.IspaState);
				OnPropertyChanged("IspaState");
			}
		}
		
		/// <summary>
		/// DataObjectField gives a length of 25 and marks the column as not nullable, matching the
		/// NotNull and StringMaxLength rules in AddValidationRules.
		/// </summary>
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(false, false, false, 25)]
		[DataMember]
		public virtual System.String UsrId
		{
			get
			{
				return entityData.UsrId;
			}
			
			set
			{
				// String equality compares contents, so assigning an equal string built elsewhere
				// does nothing.
				if (entityData.UsrId == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.UsrId, entityData.UsrId);
				this.entityData.UsrId = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.UsrId, this.entityData.UsrId);
				OnPropertyChanged("UsrId");
			}
		}
		
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(false, false, false)]
		[DataMember]
		public virtual System.DateTime IspaDate
		{
			get
			{
				return entityData.IspaDate;
			}
			
			set
			{
				if (entityData.IspaDate == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.IspaDate, entityData.IspaDate);
				this.entityData.IspaDate = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.IspaDate, this.entityData.IspaDate);
				OnPropertyChanged("IspaDate");
			}
		}
		
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(false, false, false)]
		[DataMember]
		public virtual System.Int32 IspaLock
		{
			get
			{
				return entityData.IspaLock;
			}
			
			set
			{
				if (entityData.IspaLock == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.IspaLock, entityData.IspaLock);
				this.entityData.IspaLock = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.IspaLock, this.entityData.IspaLock);
				OnPropertyChanged("IspaLock");
			}
		}
		
		/// <summary>
		/// The column is nullable with a length of 15. XmlElement(IsNullable=true) writes null as
		/// an explicit nil element instead of leaving the element out.
		/// </summary>
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(false, false, true, 15)]
		[DataMember]
		[XmlElement(IsNullable=true)]
		public virtual System.String IspaUsrIdLock
		{
			get
			{
				return entityData.IspaUsrIdLock;
			}
			
			set
			{
				if (entityData.IspaUsrIdLock == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.IspaUsrIdLock, entityData.IspaUsrIdLock);
				this.entityData.IspaUsrIdLock = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.IspaUsrIdLock, this.entityData.IspaUsrIdLock);
				OnPropertyChanged("IspaUsrIdLock");
			}
		}
		
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(false, false, true)]
		[DataMember]
		[XmlElement(IsNullable=true)]
		public virtual System.Int32? IspaDue
		{
			get
			{
				return entityData.IspaDue;
			}
			
			set
			{
				// Nullable comparison treats null as equal to null and never equal to a value, so
				// changing from 5 to null counts as a change.
				if (entityData.IspaDue == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.IspaDue, entityData.IspaDue);
				this.entityData.IspaDue = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.IspaDue, this.entityData.IspaDue);
				OnPropertyChanged("IspaDue");
			}
		}
		
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(false, false, true)]
		[DataMember]
		[XmlElement(IsNullable=true)]
		public virtual System.Byte[] LockLog
		{
			get
			{
				return entityData.LockLog;
			}
			
			set
			{
				// Arrays compare by reference. A different array with the same bytes counts as a
				// change, while editing the stored array in place raises nothing.
				if (entityData.LockLog == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.LockLog, entityData.LockLog);
				this.entityData.LockLog = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.LockLog, this.entityData.LockLog);
				OnPropertyChanged("LockLog");
			}
		}
		
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Bindable(true)]
		[DataObjectField(false, false, true)]
		[DataMember]
		[XmlElement(IsNullable=true)]
		public virtual System.Byte[] DueLog
		{
			get
			{
				return entityData.DueLog;
			}
			
			set
			{
				// Uses the same reference comparison as LockLog.
				if (entityData.DueLog == value)
				{
					return;
				}
				
				OnColumnChanging(BprInstSubProActivityColumn.DueLog, entityData.DueLog);
				this.entityData.DueLog = value;
				if(!this._deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProActivityColumn.DueLog, this.entityData.DueLog);
				OnPropertyChanged("DueLog");
			}
		}

		#endregion Properties

		#region Validation

		/// <summary>
		/// Assigns validation rules to this object based on model definition.
		/// </summary>
		protected override void AddValidationRules()
		{
			// UsrId must be non-null and at most 25 characters. IspaUsrIdLock may be null but is
			// capped at 15 characters. These limits match the lengths in the DataObjectField
			// attributes.
			ValidationRules.AddRule(CommonRules.NotNull, new ValidationRuleArgs("UsrId", "Usr Id"));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UsrId", "Usr Id", 25));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("IspaUsrIdLock", "Ispa Usr Id Lock", 15));
		}

		#endregion Validation
		
		#region Properties	
		
		/// <summary>
		/// Tells us which table we map to.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public override string TableName
		{
			get { return "BprInstSubProActivity"; }
		}

		/// <summary>
		/// Tells us all the columns we map to in the relevant table.
        /// </summary>
        [XmlIgnore]
		[Browsable(false)]
        public override string[] TableColumns
        {
            get
            {
                // Database column names, listed in the same order as the properties. Several
                // differ in case from the property names, such as ISPAState for IspaState. A new
                // array is built on each read, so no caller shares another caller's array.
                return new string[] { "InsId", "PngId", "ProId", "ActId", "VersionId", "ISPAState", "UsrId", "ISPADate", "ISPALock", "ISPAUsrIdLock", "ISPADue", "LockLog", "DueLog" };
            }
        }
		#endregion

		#region Events
		/// <summary>
		/// Fired when this instance has cancelled edits, usually in the case of an inserted row in a databound grid control.
		/// </summary>
		[field:NonSerialized]
		public event BprInstSubProActivityBase.CancelAddNewEventHandler CancelAddNew;
		
		/// <summary>
		/// Fires the <see cref="CancelAddNew" /> event. 
		/// </summary>
		public void OnCancelAddNew()
		{
			// SuppressEntityEvents silences this event in the same way as the column events.
			if (SuppressEntityEvents) return;
			
			// Copying the handler to a local first means an unsubscribe between the null check and
			// the call cannot lead to a null invocation.
			CancelAddNewEventHandler handler = CancelAddNew;
			if(handler != null)
			{
				handler(this, System.EventArgs.Empty);
			}
		}				
		#endregion Events	
		
		#region IEditableObject Members

		void IEditableObject.BeginEdit()
		{
			// Only the first BeginEdit takes a backup. A nested call while a session is open keeps
			// the older backup, so CancelEdit returns to the state from before the first call.
			if(!inTxn)
			{
				this.backupData = this.entityData.Clone() as BprInstSubProActivityBase.BprInstSubProActivityEntityData;
				inTxn = true;
			}
		}

		void IEditableObject.CancelEdit()
		{
			if(inTxn)		
			{
				// Replacing the whole data object restores both the values and EntityState without
				// running any setters, so the rollback raises no column events.
				this.entityData = this.backupData;
				this.backupData = null;
				inTxn = false;
	
				// bindingIsNew comes from the base class. A row that was added through binding and
				// then cancelled is taken out of its owning list.
				if(this.bindingIsNew)
				{
					if(this.parentCollection != null)
					{
						parentCollection.Remove((BprInstSubProActivity)this);
					}
				}
			}
		}

		void IEditableObject.EndEdit()
		{
			if(inTxn)
			{
				// The backup is dropped whatever the outcome, because the changes already sit in
				// entityData.
				this.backupData = null;

				// IsDirty comes from the base class. An edited new binding row becomes Added, an
				// existing Unchanged row becomes Changed, and a row that is already Added or
				// Changed keeps its state.
				if(this.IsDirty)
                {
					if(this.bindingIsNew)
					{
						this.EntityState = EntityState.Added;
						bindingIsNew = false;
					}
					else if(this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}
				// Cleared even when nothing was edited, so a later CancelEdit will not remove the
				// row from its list.
				bindingIsNew = false;
				inTxn = false;
			}
		}

		#endregion
		
		#region Parent Entity

		[XmlIgnore]
		[Browsable(false)]
		public override object ParentCollection
		{
			get 
			{
				return this.parentCollection; 
			}
			set 
			{ 
				// The as cast stores null for a value of any other type, which detaches the entity
				// instead of throwing.
				this.parentCollection = value as TList<BprInstSubProActivity>; 
			}
		}
		
		#endregion Parent Entity
		
		#region Change and Entity Level Handling

        private void OnEntityChanged()
        {
            // Tells the owning list about a committed change. Nothing is sent while events are
            // suppressed or while an edit session is open, and EndEdit does not send one
            // afterwards.
            if (SuppressEntityEvents) return;
            if (inTxn) return;

            if (this.parentCollection != null)
            {
                this.parentCollection.EntityChanged(this as BprInstSubProActivity);
            }
        }

		#endregion CallEntityChanged
		
		#region Copy Methods
		
		/// <summary>
		/// Returns a copy of the current instance.
		/// </summary>
		public virtual BprInstSubProActivity Copy()
		{
			//shallow copy entity
			BprInstSubProActivity newBprInstSubProActivity = new BprInstSubProActivity();
			// Events are suppressed during the copy, so the new entity raises no column events and
			// notifies no collection. They are turned back on before the copy is returned.
			newBprInstSubProActivity.SuppressEntityEvents = true;
			
			newBprInstSubProActivity.InsId = this.InsId;
			// Each Original value is copied through its plain setter right after the matching key
			// setter.
			newBprInstSubProActivity.OriginalInsId = this.OriginalInsId;
			newBprInstSubProActivity.PngId = this.PngId;
			newBprInstSubProActivity.OriginalPngId = this.OriginalPngId;
			newBprInstSubProActivity.ProId = this.ProId;
			newBprInstSubProActivity.OriginalProId = this.OriginalProId;
			newBprInstSubProActivity.ActId = this.ActId;
			newBprInstSubProActivity.OriginalActId = this.OriginalActId;
			newBprInstSubProActivity.VersionId = this.VersionId;
			newBprInstSubProActivity.OriginalVersionId = this.OriginalVersionId;
			newBprInstSubProActivity.IspaState = this.IspaState;
			newBprInstSubProActivity.UsrId = this.UsrId;
			newBprInstSubProActivity.IspaDate = this.IspaDate;
			newBprInstSubProActivity.IspaLock = this.IspaLock;
			newBprInstSubProActivity.IspaUsrIdLock = this.IspaUsrIdLock;
			newBprInstSubProActivity.IspaDue = this.IspaDue;
			// The byte arrays are shared rather than duplicated, so the copy and this entity point
			// at the same arrays.
			newBprInstSubProActivity.LockLog = this.LockLog;
			newBprInstSubProActivity.DueLog = this.DueLog;
			// The state is copied last because the setters above leave the new entity at Added.
			// The snapshot, parent list, handlers and tracking key are not copied, so
			// IsPropertyChanged on the copy needs AcceptChanges first.
			newBprInstSubProActivity.EntityState = this.EntityState;
			newBprInstSubProActivity.SuppressEntityEvents = false;
			return newBprInstSubProActivity;
		}
		
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public object Clone()
		{
			return this.Copy();
		}
		
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <param name="x">object to clone</param>
		/// <returns>a clone of object x</returns>
		public static object MakeCopyOf(object x)
		{
			// Returns null for null, clones any ICloneable, and throws NotSupportedException for
			// anything else.
			if (x == null)
				return null;
			if (x is ICloneable)
				return ((ICloneable)x).Clone();
			else
				throw new System.NotSupportedException("Object Does Not Implement the ICloneable Interface.");
		}
		
		/// <summary>
		/// Returns a Typed BprInstSubProActivity Entity which is a deep copy of the current entity.
		/// </summary>
		public virtual BprInstSubProActivity DeepCopy()
		{
			// Passes this entity as its concrete type to EntityHelper.Clone and returns the
			// result.
			return EntityHelper.Clone<BprInstSubProActivity>(this as BprInstSubProActivity);
		}
		#endregion	
		
		#region Misc Methods
		
		
		/// <summary>
		/// Revert all changes and restore orginal values.
		/// </summary>
		public override void CancelChanges()
		{
			((IEditableObject)this).CancelEdit();
			// CancelEdit runs first and rolls back any open edit session, and then a clone of the
			// AcceptChanges snapshot replaces the data object. The clone keeps later edits from
			// altering the snapshot. If AcceptChanges has never run, only the edit session is
			// undone, and no column events are raised either way.
			if(this._originalData != null)
			{
				this.entityData = this._originalData.Clone() as BprInstSubProActivityBase.BprInstSubProActivityEntityData;
			}
		}

		/// <summary>
		/// Accepts the changes made to this object.
		/// </summary>
		/// <remarks>
		/// After calling this method, properties DataSourceState will be reset,
		/// all entity itemArray will be reset, and the entity object will be
		/// removed from the list of changed entities
		/// </remarks>		
		public override void AcceptChanges()
		{
			// The base call runs first, and then a fresh clone of the current data becomes the
			// snapshot, so the snapshot holds the state as it stands after the base call.
			base.AcceptChanges();
			this._originalData = null;
			this._originalData = this.entityData.Clone() as BprInstSubProActivityBase.BprInstSubProActivityEntityData;
		}
	
		/// <summary>
		/// Determines whether the given column differs from its original value.
		/// </summary>
		/// <param name="column">The column to check.</param>
		public bool IsPropertyChanged(BprInstSubProActivityColumn column)
		{
			// Compares one column against the AcceptChanges snapshot, so AcceptChanges must have
			// run first. Strings compare by contents and byte arrays by reference. A column value
			// not listed here returns false.
			switch (column)
			{
				case BprInstSubProActivityColumn.InsId:
					return !(this.entityData.InsId == this._originalData.InsId);
				case BprInstSubProActivityColumn.PngId:
					return !(this.entityData.PngId == this._originalData.PngId);
				case BprInstSubProActivityColumn.ProId:
					return !(this.entityData.ProId == this._originalData.ProId);
				case BprInstSubProActivityColumn.ActId:
					return !(this.entityData.ActId == this._originalData.ActId);
				case BprInstSubProActivityColumn.VersionId:
					return !(this.entityData.VersionId == this._originalData.VersionId);
				case BprInstSubProActivityColumn.IspaState:
					return !(this.entityData.IspaState == this._originalData.IspaState);
				case BprInstSubProActivityColumn.UsrId:
					return !(this.entityData.UsrId == this._originalData.UsrId);
				case BprInstSubProActivityColumn.IspaDate:
					return !(this.entityData.IspaDate == this._originalData.IspaDate);
				case BprInstSubProActivityColumn.IspaLock:
					return !(this.entityData.IspaLock == this._originalData.IspaLock);
				case BprInstSubProActivityColumn.IspaUsrIdLock:
					return !(this.entityData.IspaUsrIdLock == this._originalData.IspaUsrIdLock);
				case BprInstSubProActivityColumn.IspaDue:
					return !(this.entityData.IspaDue == this._originalData.IspaDue);
				case BprInstSubProActivityColumn.LockLog:
					return !(this.entityData.LockLog == this._originalData.LockLog);
				case BprInstSubProActivityColumn.DueLog:
					return !(this.entityData.DueLog == this._originalData.DueLog);
				default:
					return false;
			}
		}

		/// <summary>
		/// Has Data Changed
		/// </summary>
		public bool HasDataChanged()
		{
			// Starting from false lets every column join the same || chain, and evaluation stops
			// at the first column that differs from the snapshot. Original values and EntityState
			// are not compared. The snapshot must already have been set by AcceptChanges.
			return false
				|| !(this.entityData.InsId == this._originalData.InsId)
				|| !(this.entityData.PngId == this._originalData.PngId)
				|| !(this.entityData.ProId == this._originalData.ProId)
				|| !(this.entityData.ActId == this._originalData.ActId)
				|| !(this.entityData.VersionId == this._originalData.VersionId)
				|| !(this.entityData.IspaState == this._originalData.IspaState)
				|| !(this.entityData.UsrId == this._originalData.UsrId)
				|| !(this.entityData.IspaDate == this._originalData.IspaDate)
				|| !(this.entityData.IspaLock == this._originalData.IspaLock)
				|| !(this.entityData.IspaUsrIdLock == this._originalData.IspaUsrIdLock)
				|| !(this.entityData.IspaDue == this._originalData.IspaDue)
				|| !(this.entityData.LockLog == this._originalData.LockLog)
				|| !(this.entityData.DueLog == this._originalData.DueLog);
		}

		/// <summary>
		/// Determines whether the specified object is equal to this instance.
		/// </summary>
		public override bool Equals(object Object1)
		{
			// Anything that is not a BprInstSubProActivityBase, including null, is unequal.
			// Otherwise the static overload decides.
			return (!(Object1 is BprInstSubProActivityBase))? false : Equals(this, (BprInstSubProActivityBase)Object1);
		}

		/// <summary>
		/// Gets the hash code.
		/// </summary>
		public override int GetHashCode()
		{
			// This combines every column, not only the key, so changing any column changes the
			// hash. For a byte array, ToString gives the type name, so the array contents do not
			// affect the hash.
			return InsId.GetHashCode() ^ PngId.GetHashCode() ^ ProId.GetHashCode() ^ ActId.GetHashCode() ^ VersionId.GetHashCode() ^ IspaState.GetHashCode() ^ ((UsrId == null ? string.Empty : UsrId).GetHashCode()) ^ IspaDate.GetHashCode() ^ IspaLock.GetHashCode() ^ ((IspaUsrIdLock == null ? string.Empty : IspaUsrIdLock.ToString()).GetHashCode()) ^ ((IspaDue == null ? string.Empty : IspaDue.ToString()).GetHashCode()) ^ ((LockLog == null ? string.Empty : LockLog.ToString()).GetHashCode()) ^ ((DueLog == null ? string.Empty : DueLog.ToString()).GetHashCode());
		}

		/// <summary>
		/// Test for equality.
		/// </summary>
		/// <param name="toObject">To object.</param>
		/// <returns>
		/// 	<c>true</c> if equal; otherwise, <c>false</c>.
		/// </returns>
		public virtual bool Equals(BprInstSubProActivityBase toObject)
		{
			// Null is unequal here, whereas the static overload treats two nulls as equal.
			if (toObject == null)	return false;
			
			return Equals(this, (BprInstSubProActivityBase)toObject);
		}
		
		/// <summary>
		/// Determines whether the two specified entities are equal.
		/// </summary>
		/// <param name="Object1">The Object1.</param>
		/// <param name="Object2">The Object2.</param>
		public static bool Equals(BprInstSubProActivityBase Object1, BprInstSubProActivityBase Object2)
		{	
			// both are null
			if (Object1 == null && Object2 == null)
				return true;
			// one or the other is null, but not both
			if ( (Object1 == null) ^ (Object2 == null) ) 
				return false;
			// Each column is checked in turn and any difference clears the flag. All thirteen
			// columns take part, not only the key, and the Original values and EntityState are
			// ignored.
			bool equal = true;
            if (Object1.InsId != Object2.InsId)
            {
                equal = false;
            }

            if (Object1.PngId != Object2.PngId)
            {
                equal = false;
            }

            if (Object1.ProId != Object2.ProId)
            {
                equal = false;
            }

            if (Object1.ActId != Object2.ActId)
            {
                equal = false;
            }

            if (Object1.VersionId != Object2.VersionId)
            {
                equal = false;
            }

            if (Object1.IspaState != Object2.IspaState)
            {
                equal = false;
            }

            if (Object1.UsrId != Object2.UsrId)
            {
                equal = false;
            }

            if (Object1.IspaDate != Object2.IspaDate)
            {
                equal = false;
            }

            if (Object1.IspaLock != Object2.IspaLock)
            {
                equal = false;
            }

            // For nullable columns, null against null is equal and null against a value is
            // unequal. Two strings compare by contents.
            if (Object1.IspaUsrIdLock != Object2.IspaUsrIdLock)
            {
				if (Object1.IspaUsrIdLock == null || Object2.IspaUsrIdLock == null)
				{
					equal = false;
				}
				else if (Object1.IspaUsrIdLock != Object2.IspaUsrIdLock)
				{
					equal = false;
				}
            }

            // Two nulls are equal, and 5 against null is unequal.
            if (Object1.IspaDue != Object2.IspaDue)
            {
				if (Object1.IspaDue == null || Object2.IspaDue == null)
				{
					equal = false;
				}
				else if (Object1.IspaDue != Object2.IspaDue)
				{
					equal = false;
				}
            }

            // Arrays compare by reference, so two entities holding separate arrays with identical
            // bytes are not equal.
            if (Object1.LockLog != Object2.LockLog)
            {
				if (Object1.LockLog == null || Object2.LockLog == null)
				{
					equal = false;
				}
				else if (Object1.LockLog != Object2.LockLog)
				{
					equal = false;
				}
            }

            if (Object1.DueLog != Object2.DueLog)
            {
				if (Object1.DueLog == null || Object2.DueLog == null)
				{
					equal = false;
				}
				else if (Object1.DueLog != Object2.DueLog)
				{
					equal = false;
				}
            }


			return equal;
		}
		#endregion
		
		#region IComponent Interface

		/// <summary>
		/// Gets or sets a System.ComponentModel.ISite associated with the System.ComponentModel.IComponent.
		/// </summary>
		[XmlIgnore]
		[SoapIgnore]
		[Browsable(false)]
		public ISite Site
		{
		
			get { return this._site; }
			set { this._site = value; }
		}
		#endregion
		
		#region IDisposable Interface
		/// <summary>
		/// Occurs when the component is disposed by a call to the System.ComponentModel.IComponent.Dispose() method.
		/// </summary>
		[field:NonSerialized]
		public event EventHandler Disposed;
		
		/// <summary>
		/// Releases all resources used by this entity.
		/// </summary>
		public virtual void Dispose()
		{
				// The owning list is released before Disposed fires, so handlers see an entity
				// already detached from it.
				this.parentCollection = null;
				Dispose(true);
				GC.SuppressFinalize(this);
		}
	
		/// <summary>
		/// Releases all resources used by this entity.
		/// </summary>
		/// <param name="disposing">Component Designer defined value.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Disposed is raised only on the disposing path, which is the path Dispose() starts.
			if (disposing)
			{
				EventHandler handler = Disposed;
				if(handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}		
		
		#endregion

		#region IEntityKey Interface
		
		[XmlIgnore]
		public virtual BprInstSubProActivityKey EntityId
		{
			get
			{
				// The key object is built from this entity on first use. Later key setters update
				// it through this getter.
				if (this._entityId == null)
				{
					this._entityId = new BprInstSubProActivityKey(this);
				}
				return this._entityId;
			}
			set
			{
				if (value != null)
				{
					// A supplied key is bound to this entity before it is stored. Null clears the
					// key, and the next read builds a fresh one.
					value.Entity = this;
				}				
				this._entityId = value;
			}
		}
		#endregion IEntityKey Interface

		#region EntityState Property

		/// <summary>
		/// Gets or sets the tracking state of the entity.
		/// </summary>
		/// <value>The state of the entity.</value>
        [XmlIgnore]
		[Browsable(false)]
		public override EntityState EntityState
		{
			// The state lives in the data object rather than in a field here, so replacing
			// entityData during CancelEdit or CancelChanges also restores the state.
			get { return this.entityData.EntityState; }
			set { this.entityData.EntityState = value; }
		}
		#endregion EntityState Property

		#region EntityTrackingKey Property

		/// <summary>
		/// Gets the entity tracking key. The entityTrackingKey is unique to each entity instance.
		/// </summary>
		/// <value>The entity tracking key.</value>
		[XmlIgnore]
		public override string EntityTrackingKey
		{
			get
			{
				// The key is built once and cached. With InsId 5, PngId 2, ProId 7, ActId 3 and
				// VersionId 1 it is BprInstSubProActivity|5|2|7|3|1. Changing a key column
				// afterwards does not rebuild it.
				if (this.entityTrackingKey == null)
				{
					this.entityTrackingKey = new StringBuilder("BprInstSubProActivity")
					.Append("|").Append( this.InsId.ToString())
					.Append("|").Append( this.PngId.ToString())
					.Append("|").Append( this.ProId.ToString())
					.Append("|").Append( this.ActId.ToString())
					.Append("|").Append( this.VersionId.ToString()).ToString();
				}
				return this.entityTrackingKey ;
			}
			set
			{
				// Null is ignored, so the cached key cannot be cleared through this setter.
				if (value != null)
				{
					this.entityTrackingKey = value;
				}
			}
		}
		#endregion EntityTrackingKey Property
		
		/// <summary>
		/// Returns a string representation of BprInstSubProActivity.
		/// </summary>
		/// <returns>A string that represents the current BprInstSubProActivityBase.</returns>
		public override string  ToString()
		{
			// Argument 14 is the runtime type and argument 13 is the newline, so the output starts
			// with the type name and puts each column on its own line. The invariant culture fixes
			// the number and date format. A byte array prints as its type name, and a null in a
			// nullable column prints as an empty string.
			string output = string.Format(CultureInfo.InvariantCulture, "{14}{13}- InsId: {0}{13}- PngId: {1}{13}- ProId: {2}{13}- ActId: {3}{13}- VersionId: {4}{13}- IspaState: {5}{13}- UsrId: {6}{13}- IspaDate: {7}{13}- IspaLock: {8}{13}- IspaUsrIdLock: {9}{13}- IspaDue: {10}{13}- LockLog: {11}{13}- DueLog: {12}{13}"
			, this.InsId
			, this.PngId
			, this.ProId
			, this.ActId
			, this.VersionId
			, this.IspaState
			, this.UsrId
			, this.IspaDate
			, this.IspaLock
			, this.IspaUsrIdLock == null ? string.Empty : this.IspaUsrIdLock.ToString()
			, this.IspaDue == null ? string.Empty : this.IspaDue.ToString()
			, this.LockLog == null ? string.Empty : this.LockLog.ToString()
			, this.DueLog == null ? string.Empty : this.DueLog.ToString()
			, System.Environment.NewLine
			, this.GetType());
			return output;
		}
		
		#region Serialization/Deserialization

        /// <summary>
        /// Occurs before the BprInstSubProActivity object is de-serialized.
        /// </summary>
		[OnDeserializing]
		private void Initialize_BeforeDeserializing(StreamingContext context)
		{
            // Constructors do not run when the serializer rebuilds the object, so a fresh data
            // object is created and the validation rules are added again here. The flag keeps
            // setters called during deserialization from changing the state.
            this._deserializing = true;
            this.entityData = new BprInstSubProActivityEntityData();
            this.backupData = null;
			this.AddValidationRules();
		}
		/// <summary>
		/// Occurs after the BprInstSubProActivity object has been de-serialized.
		/// </summary>
		[OnDeserialized]
		private void Initialize_Deserialized(StreamingContext context)
		{
			// From here on, setters move an Unchanged entity to Changed again.
			this._deserializing = false;
		}
		#endregion Serialization/Deserialization
		
		#region ColumnChanged Event
		/// <summary>
		/// Raises the <see cref="ColumnChanging" /> event.
		/// </summary>
		/// <param name="column">Column.</param>
		public void OnColumnChanging(BprInstSubProActivityColumn column)
		{
			// Passes null as the value, so handlers receive no old value.
			OnColumnChanging(column, null);
		}
		/// <summary>
		/// Raises the <see cref="ColumnChanged" /> event.
		/// </summary>
		/// <param name="column">Column.</param>
		public void OnColumnChanged(BprInstSubProActivityColumn column)
		{
			OnColumnChanged(column, null);
		}
		/// <summary>
		/// Raises the <see cref="ColumnChanging" /> event.
		/// </summary>
		/// <param name="column">Column.</param>
		/// <param name="value">Column value.</param>
		public void OnColumnChanging(BprInstSubProActivityColumn column, object value)
		{
			// When changed-entity tracking is off, editing a tracked entity that is not Added
			// removes it from the EntityManager, using the cached tracking key. This runs before
			// the suppression check, so it happens even while events are suppressed.
			if (this.IsEntityTracked && 
				this.EntityState != EntityState.Added && 
                EntityManager.TrackChangedEntities == false)
			{
				EntityManager.StopTracking(this.entityTrackingKey);
			}
	        
			if(SuppressEntityEvents)return;
			BprInstSubProActivityEventHandler handler = this.ColumnChanging;
			if(handler != null)
			{
				handler(this, new BprInstSubProActivityEventArgs(column, value));
			}			
		}
		/// <summary>
		/// Raises the <see cref="ColumnChanged" /> event.
		/// </summary>
		/// <param name="column">Column.</param>
		/// <param name="value">Column value.</param>
		public void OnColumnChanged(BprInstSubProActivityColumn column, object value)
		{
			// Suppression skips both the handlers and the notice to the parent list.
			if(SuppressEntityEvents)return;
			BprInstSubProActivityEventHandler handler = this.ColumnChanged;
			if(handler != null)
			{
				handler(this, new BprInstSubProActivityEventArgs(column, value));
			}
			// The parent collection hears of the change only after the ColumnChanged handlers have
			// run.
			OnEntityChanged();
		}
		#endregion ColumnChanged Event 

		#region BprInstSubProActivityEntityData Struct
		/// <summary>
		/// Represent state of BprInstSubProActivity entity.
		/// </summary>
		[Serializable]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal class BprInstSubProActivityEntityData : System.ICloneable
		{
				/// <summary>
				/// Plain public fields with no logic. Each Original field sits next to its key
				/// column.
				/// </summary>
				public System.Int32 InsId;
				public System.Int32 OriginalInsId;
				public System.Int32 PngId;
				public System.Int32 OriginalPngId;
				public System.Int32 ProId;
				public System.Int32 OriginalProId;
				public System.Int32 ActId;
				public System.Int32 OriginalActId;
				public System.Int32 VersionId;
				public System.Int32 OriginalVersionId;
				public System.Int32 IspaState;
				/// <summary>
				/// UsrId starts empty and IspaDate starts at DateTime.MinValue, and a new entity
				/// keeps these values until they are set.
				/// </summary>
				public System.String UsrId = string.Empty;
				public System.DateTime IspaDate = DateTime.MinValue;
				public System.Int32 IspaLock;
				public System.String IspaUsrIdLock;
				public System.Int32? IspaDue;
				public System.Byte[] LockLog;
				public System.Byte[] DueLog;

			#region Clone Method

			/// <summary>
			/// Creates a new <see cref="BprInstSubProActivityEntityData"/> instance.
			/// </summary>
			/// <returns>A new <see cref="BprInstSubProActivityEntityData"/> instance.</returns>
			public object Clone()
			{
				// Copies every field and the state into a new instance. Strings and byte arrays
				// are shared by reference, so a change made inside an array shows in both
				// instances.
				BprInstSubProActivityBase.BprInstSubProActivityEntityData _tmp = new BprInstSubProActivityBase.BprInstSubProActivityEntityData();
				_tmp.InsId = this.InsId;
				_tmp.OriginalInsId = this.OriginalInsId;
				_tmp.PngId = this.PngId;
				_tmp.OriginalPngId = this.OriginalPngId;
				_tmp.ProId = this.ProId;
				_tmp.OriginalProId = this.OriginalProId;
				_tmp.ActId = this.ActId;
				_tmp.OriginalActId = this.OriginalActId;
				_tmp.VersionId = this.VersionId;
				_tmp.OriginalVersionId = this.OriginalVersionId;
				_tmp.IspaState = this.IspaState;
				_tmp.UsrId = this.UsrId;
				_tmp.IspaDate = this.IspaDate;
				_tmp.IspaLock = this.IspaLock;
				_tmp.IspaUsrIdLock = this.IspaUsrIdLock;
				_tmp.IspaDue = this.IspaDue;
				_tmp.LockLog = this.LockLog;
				_tmp.DueLog = this.DueLog;
				_tmp.EntityState = this.EntityState;
				return _tmp;
			}
			#endregion Clone Method

			#region EntityState Property
			[Browsable(false)]
			[XmlIgnore]
			public EntityState EntityState
			{
				get { return this.currentEntityState; }
				set { this.currentEntityState = value; }
			}
			/// <summary>
			/// Every new data object starts as Added, so a freshly built entity counts as new until
			/// its state is set otherwise.
			/// </summary>
			private EntityState currentEntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Added;
			#endregion EntityState Property

		}
		#endregion BprInstSubProActivityEntityData struct
		
		#region CancelAdd Event Handler
		/// <summary>
		/// Represents the method that will handle the <see cref="CancelAddNew" /> event.
		/// </summary>
		public delegate void CancelAddNewEventHandler(object sender, EventArgs e);
		
		#endregion

	}
} // End namespace
