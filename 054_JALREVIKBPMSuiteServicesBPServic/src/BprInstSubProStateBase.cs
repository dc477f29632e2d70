using System;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{	
	///<summary>
	/// Represents a <see cref="BprInstSubProStateKey"/> object.
	///</summary>
	[DataContract]
	[Serializable]
	[DataObject]
	[CLSCompliant(true)]
	public abstract class BprInstSubProStateBase : EntityBase, IBprInstSubProState, IEntityId<BprInstSubProStateKey>, IEntity, System.ICloneable, IEditableObject, IComponent, IDisposable, INotifyPropertyChanged
	{	
		#region Variables and Properties

		/// <summary>
		/// Current column values and the entity state live together in this object, so swapping it
		/// (undo, cancel, deserialization) replaces both at once.
		/// </summary>
		BprInstSubProStateEntityData entityData;
		/// <summary>
		/// Snapshot taken by AcceptChanges; it stays null until then, and the change-check methods
		/// read it without a null test.
		/// </summary>
		private BprInstSubProStateEntityData _originalData;

		/// <summary>
		/// Holds the pre-edit snapshot only while a binding edit is open; null otherwise.
		/// </summary>
		BprInstSubProStateEntityData backupData;

		/// <summary>
		/// The owning list is not serialized, so a deserialized entity has no parent until one is
		/// assigned again.
		/// </summary>
		[NonSerialized]
		private TList<BprInstSubProState> parentCollection;

		/// <summary>
		/// True only between the deserializing and deserialized callbacks, so setters run during
		/// deserialization leave EntityState untouched.
		/// </summary>
		private bool _deserializing;

		/// <summary>
		/// Occurs before a property value changes.
		/// </summary>
		[field:NonSerialized]
		public event BprInstSubProStateEventHandler ColumnChanging;
		/// <summary>
		/// Occurs after a property value changes.
		/// </summary>
		[field:NonSerialized]
		public event BprInstSubProStateEventHandler ColumnChanged;

		/// <summary>
		/// Built lazily from the key columns on first read and then cached; later key changes do
		/// not rebuild it.
		/// </summary>
		string entityTrackingKey;
		/// <summary>
		/// True while an IEditableObject edit is open; it stops change notices reaching the parent
		/// collection until the edit ends.
		/// </summary>
		private bool inTxn = false;
		private System.ComponentModel.ISite _site;
	
		private BprInstSubProStateKey _entityId;
	
		#endregion
		
		#region Constructors

		///<summary>
		/// Creates a new <see cref="BprInstSubProStateBase"/> instance.
		///</summary>
		public BprInstSubProStateBase()
		{
			this.entityData = new BprInstSubProStateEntityData();
			this.backupData = null;
		}

		///<summary>
		/// Creates a new <see cref="BprInstSubProStateBase"/> instance.
		///</summary>
		public BprInstSubProStateBase(int insId, int pngId, int proId, int sttId, int sttCondition, int versionId, int sttToken)
		{
			// Data must exist before any setter runs, because every setter reads and writes
			// entityData.
			this.entityData = new BprInstSubProStateEntityData();
			this.backupData = null;

			this.InsId = insId;
			this.PngId = pngId;
			this.ProId = proId;
			this.SttId = sttId;
			this.SttCondition = sttCondition;
			this.VersionId = versionId;
			this.SttToken = sttToken;
		}

		///<summary>
		/// Creates a new <see cref="BprInstSubProState"/> instance.
		///</summary>
		public static BprInstSubProState CreateBprInstSubProState(int insId, int pngId, int proId, int sttId, int sttCondition, int versionId, int sttToken)
		{
			// Assigning through the setters, not the data fields, also updates EntityId and raises
			// the change events.
			BprInstSubProState newBprInstSubProState = new BprInstSubProState();
			newBprInstSubProState.InsId = insId;
			newBprInstSubProState.PngId = pngId;
			newBprInstSubProState.ProId = proId;
			newBprInstSubProState.SttId = sttId;
			newBprInstSubProState.SttCondition = sttCondition;
			newBprInstSubProState.VersionId = versionId;
			newBprInstSubProState.SttToken = sttToken;
			return newBprInstSubProState;
		}

		#endregion // End Constructors
		
		#region Public Properties
		
		[DataMember]
		[Description(""), Bindable(BindableSupport.Yes), DataObjectField(true, false, false)]
		public virtual int InsId
		{
			get
			{
				return entityData.InsId;
			}
			set
			{
				// Equal values return early so no events fire and the state is not marked changed.
				if (entityData.InsId == value)
					return;

				// Changing fires before the store with the old value; Changed fires after with the
				// new one.
				OnColumnChanging(BprInstSubProStateColumn.InsId, entityData.InsId);
				entityData.InsId = value;
				// Key columns are mirrored into EntityId so the key object always matches the row.
				EntityId.InsId = value;
				if (!_deserializing)
				{
					// Only Unchanged moves to Changed; Added and other states are kept as they
					// are.
					if (this.EntityState == EntityState.Unchanged)
						this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProStateColumn.InsId, entityData.InsId);
				OnPropertyChanged("InsId");
			}
		}
		
		/// <summary>
		/// Original values are plain storage with no events and no state change; Copy sets them
		/// directly.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual int OriginalInsId
		{
			get { return entityData.OriginalInsId; }
			set { entityData.OriginalInsId = value; }
		}

		[DataMember]
		[Description(""), Bindable(BindableSupport.Yes), DataObjectField(true, false, false)]
		public virtual int PngId
		{
			get
			{
				return entityData.PngId;
			}
			set
			{
				if (entityData.PngId == value)
					return;

				OnColumnChanging(BprInstSubProStateColumn.PngId, entityData.PngId);
				entityData.PngId = value;
				EntityId.PngId = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
						this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProStateColumn.PngId, entityData.PngId);
				OnPropertyChanged("PngId");
			}
		}
		
		[DataMember]
		[Browsable(false)]
		public virtual int OriginalPngId
		{
			get { return entityData.OriginalPngId; }
			set { entityData.OriginalPngId = value; }
		}

		[DataMember]
		[Description(""), Bindable(BindableSupport.Yes), DataObjectField(true, false, false)]
		public virtual int ProId
		{
			get
			{
				return entityData.ProId;
			}
			set
			{
				if (entityData.ProId == value)
					return;

				OnColumnChanging(BprInstSubProStateColumn.ProId, entityData.ProId);
				entityData.ProId = value;
				EntityId.ProId = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
						this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProStateColumn.ProId, entityData.ProId);
				OnPropertyChanged("ProId");
			}
		}
		
		[DataMember]
		[Browsable(false)]
		public virtual int OriginalProId
		{
			get { return entityData.OriginalProId; }
			set { entityData.OriginalProId = value; }
		}

		[DataMember]
		[Description(""), Bindable(BindableSupport.Yes), DataObjectField(true, false, false)]
		public virtual int SttId
		{
			get
			{
				return entityData.SttId;
			}
			set
			{
				if (entityData.SttId == value)
					return;

				OnColumnChanging(BprInstSubProStateColumn.SttId, entityData.SttId);
				entityData.SttId = value;
				EntityId.SttId = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
						this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProStateColumn.SttId, entityData.SttId);
				OnPropertyChanged("SttId");
			}
		}
		
		[DataMember]
		[Browsable(false)]
		public virtual int OriginalSttId
		{
			get { return entityData.OriginalSttId; }
			set { entityData.OriginalSttId = value; }
		}

		[DataMember]
		[Description(""), Bindable(BindableSupport.Yes), DataObjectField(true, false, false)]
		public virtual int SttCondition
		{
			get
			{
				return entityData.SttCondition;
			}
			set
			{
				if (entityData.SttCondition == value)
					return;

				OnColumnChanging(BprInstSubProStateColumn.SttCondition, entityData.SttCondition);
				entityData.SttCondition = value;
				EntityId.SttCondition = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
						this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProStateColumn.SttCondition, entityData.SttCondition);
				OnPropertyChanged("SttCondition");
			}
		}
		
		[DataMember]
		[Browsable(false)]
		public virtual int OriginalSttCondition
		{
			get { return entityData.OriginalSttCondition; }
			set { entityData.OriginalSttCondition = value; }
		}

		[DataMember]
		[Description(""), Bindable(BindableSupport.Yes), DataObjectField(true, false, false)]
		public virtual int VersionId
		{
			get
			{
				return entityData.VersionId;
			}
			set
			{
				if (entityData.VersionId == value)
					return;

				OnColumnChanging(BprInstSubProStateColumn.VersionId, entityData.VersionId);
				entityData.VersionId = value;
				EntityId.VersionId = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
						this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProStateColumn.VersionId, entityData.VersionId);
				OnPropertyChanged("VersionId");
			}
		}
		
		[DataMember]
		[Browsable(false)]
		public virtual int OriginalVersionId
		{
			get { return entityData.OriginalVersionId; }
			set { entityData.OriginalVersionId = value; }
		}

		/// <summary>
		/// SttToken is not a key column, so unlike the others it is not copied into EntityId.
		/// </summary>
		[DataMember]
		[Description(""), Bindable(BindableSupport.Yes), DataObjectField(false, false, false)]
		public virtual int SttToken
		{
			get
			{
				return entityData.SttToken;
			}
			set
			{
				if (entityData.SttToken == value)
					return;

				OnColumnChanging(BprInstSubProStateColumn.SttToken, entityData.SttToken);
				entityData.SttToken = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
						this.EntityState = EntityState.Changed;
				}
				OnColumnChanged(BprInstSubProStateColumn.SttToken, entityData.SttToken);
				OnPropertyChanged("SttToken");
			}
		}
		#endregion
  
		#region Public Methods
		
		/// <summary>
		/// Adds validation rules for this object.
		/// </summary>
		protected override void AddValidationRules()
		{
		}
		#endregion

		#region Table Meta Data
		/// <summary>
		/// The name of the underlying database table.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override string TableName
		{
			get { return "BprInstSubProState"; }
		}

		/// <summary>
		/// Gets an array of all the columns in this table.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override string[] TableColumns
		{
			get
			{
				return new string[]
				{
					"InsId"
					, "PngId"
					, "ProId"
					, "SttId"
					, "SttCondition"
					, "VersionId"
					, "SttToken"
				};
			}
		}
		#endregion
		
		#region Cancel Add New
		/// <summary>
		/// The delegate for the CancelAddNew class.
		/// </summary>
		public delegate void CancelAddNewEventHandler(object sender, EventArgs e);
		
		/// <summary>
		/// Occurs when EndAddNew is called.
		/// </summary>
		[field:NonSerialized]
		public event CancelAddNewEventHandler CancelAddNew = null;
		
		/// <summary>
		/// Calls the EndAddNew event.
		/// </summary>
		public void OnCancelAddNew()
		{
			if (!SuppressEntityEvents)
			{
				CancelAddNewEventHandler handler = CancelAddNew;
				if( handler != null ) handler(this, EventArgs.Empty);
			}
		}

		#endregion
		

		#region Implementation of IEditableObject
		void IEditableObject.BeginEdit()
		{
              if (!inTxn)
              {
                       // A repeat BeginEdit during an open edit keeps the first snapshot, so
                       // CancelEdit rolls back to the start of the outermost edit.
                       this.backupData = this.entityData.Clone() as BprInstSubProStateEntityData;
                       inTxn = true;
              }
		}
		
		void IEditableObject.CancelEdit()
		{
			if (inTxn)
			{
				// The snapshot also holds EntityState, so cancelling restores the state as well as
				// the values.
				entityData = backupData;
				backupData = null;
				inTxn = false;
				// A row added through binding and then cancelled is taken out of its parent list.
				if(this.bindingIsNew)
				{
						if (parentCollection != null)
						{
							parentCollection.Remove((BprInstSubProState)this);
						}
				}	
			}
		}
		
		void IEditableObject.EndEdit()
		{
			if (inTxn)
			{
				backupData = null;
				// IsDirty decides whether the edit marks the row; a new bound row becomes Added,
				// an Unchanged one Changed.
				if (IsDirty)
				{
						if(this.bindingIsNew)
						{
							EntityState = EntityState.Added;
							this.bindingIsNew = false;
						}
						else if(EntityState == EntityState.Unchanged)
							EntityState = EntityState.Changed;
				}
				// Cleared in every case so a later edit is not treated as a new row.
				this.bindingIsNew = false;
				inTxn = false;
			}
		}
		
		#endregion
	
		#region Parent Property
		/// <summary>
		/// Gets or sets the containing collection.
		/// </summary>
		/// <value>The parent collection.</value>
		[XmlIgnore, Browsable(false)]
		public override object ParentCollection
		{
			get
			{
				return parentCollection;
			}
			set
			{
				// A value of any other type is stored as null rather than raising an error.
				parentCollection = value as TList<BprInstSubProState>;
			}
		}
		#endregion

		#region OnChanged Events
		private void OnEntityChanged()
		{
			// Tell our parent collection that we changed
			if (!SuppressEntityEvents && !inTxn)
			{
				if(parentCollection != null)
				{
					parentCollection.EntityChanged(this as BprInstSubProState);
				}
			}
		}

		/// <summary>
		/// Raises the <see cref="ColumnChanging" /> event.
		/// </summary>
		/// <param name="column">The <see cref="BprInstSubProStateColumn"/> being changed.</param>
		public void OnColumnChanging(BprInstSubProStateColumn column)
		{
			OnColumnChanging(column, null);
		}

		/// <summary>
		/// Raises the <see cref="ColumnChanged" /> event.
		/// </summary>
		/// <param name="column">The <see cref="BprInstSubProStateColumn"/> that changed.</param>
		public void OnColumnChanged(BprInstSubProStateColumn column)
		{
			OnColumnChanged(column, null);
		}

		/// <summary>
		/// Raises the <see cref="ColumnChanging" /> event.
		/// </summary>
		/// <param name="column">The <see cref="BprInstSubProStateColumn"/> being changed.</param>
		/// <param name="value">The value.</param>
		public void OnColumnChanging(BprInstSubProStateColumn column, object value)
		{
			// Editing a tracked entity that is not newly added drops it from tracking unless the
			// manager keeps changed entities.
			if (IsEntityTracked && EntityState != EntityState.Added && !EntityManager.TrackChangedEntities)
				EntityManager.StopTracking(entityTrackingKey);

			if (!SuppressEntityEvents)
			{
				BprInstSubProStateEventHandler handler = ColumnChanging;
				if (handler != null)
					handler(this, new BprInstSubProStateEventArgs(column, value));
			}
		}

		/// <summary>
		/// Raises the <see cref="ColumnChanged" /> event.
		/// </summary>
		/// <param name="column">The <see cref="BprInstSubProStateColumn"/> that changed.</param>
		/// <param name="value">The value.</param>
		public void OnColumnChanged(BprInstSubProStateColumn column, object value)
		{
			if (!SuppressEntityEvents)
			{
				BprInstSubProStateEventHandler handler = ColumnChanged;
				if (handler != null)
					handler(this, new BprInstSubProStateEventArgs(column, value));

				// The parent is told only here, after the change, and not when events are
				// suppressed.
				OnEntityChanged();
			}
		}
		#endregion OnChanged Events

		#region Serialization Events
		[OnDeserializing]
		private void Initialize_BeforeDeserializing(StreamingContext context)
		{
			_deserializing = true;
			// The serializer skips constructors, so the data store must be created here before
			// member values are assigned.
			this.entityData = new BprInstSubProStateEntityData();
			this.backupData = null;
			AddValidationRules();
		}

		[OnDeserialized]
		private void Initialize_Deserialized(StreamingContext context)
		{
			_deserializing = false;
		}
		#endregion
		
		#region Copy Methods
					
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public virtual BprInstSubProState Copy()
		{
			BprInstSubProState copy = new BprInstSubProState();
			// Events are off while copying so the copy raises nothing and tells no parent;
			// EntityState is copied last so the setters cannot alter it.
			copy.SuppressEntityEvents = true;
				copy.InsId = this.InsId;
				copy.OriginalInsId = this.OriginalInsId;
				copy.PngId = this.PngId;
				copy.OriginalPngId = this.OriginalPngId;
				copy.ProId = this.ProId;
				copy.OriginalProId = this.OriginalProId;
				copy.SttId = this.SttId;
				copy.OriginalSttId = this.OriginalSttId;
				copy.SttCondition = this.SttCondition;
				copy.OriginalSttCondition = this.OriginalSttCondition;
				copy.VersionId = this.VersionId;
				copy.OriginalVersionId = this.OriginalVersionId;
				copy.SttToken = this.SttToken;
				copy.EntityState = this.EntityState;
			copy.SuppressEntityEvents = false;
			return copy;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public object Clone()
		{
			return this.Copy();
		}

		///<summary>
		/// Returns a clone/copy of a given object.
		///</summary>
		public static object MakeCopyOf(object x)
		{ 
			if (x == null) 
				return null; 

			if (x is ICloneable)
				return ((ICloneable)x).Clone();

			throw new NotSupportedException("Object Does Not Implement the ICloneable Interface."); 
		}

		/// <summary>
		/// Creates a new <see cref="BprInstSubProState"/> object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="BprInstSubProState"/> object that is a copy of this instance.</returns>
		public virtual BprInstSubProState DeepCopy()
		{
			return EntityHelper.Clone<BprInstSubProState>(this as BprInstSubProState);		
		}
		#endregion
		
		
		#region ICancelable Members
		/// <summary>
		/// Cancels any data changes made to this item and rolls back to original values.
		/// </summary>
		public override void CancelChanges()
		{
			// Reset all properties to their previous value
			((IEditableObject)this).CancelEdit();   
			
			// Cancel the open edit first, then restore the data from the accepted snapshot;
			// without a snapshot the entity keeps its data.
			if (this._originalData != null) this.entityData = this._originalData.Clone() as BprInstSubProStateEntityData;
		}
		#endregion
		
		#region AcceptChanges() Method
		///<summary>
		/// Resets the EntityState property to EntityState.Unchanged and refreshes original values.
		///</summary>
		public override void AcceptChanges()
		{
			base.AcceptChanges();		// we will let the base class handle this since we have no extra work to do.
			_originalData = null;		// reset
			// The snapshot is a separate clone, so later edits to entityData do not change the
			// accepted values.
			this._originalData = this.entityData.Clone() as BprInstSubProStateEntityData;
		}
		#endregion
		
   		#region Comparison Methods
		/// <summary>
		/// Gets a value indicating whether the column's value has been changed.
		/// </summary>
		/// <returns>A value indicating whether the column's value has been changed.</returns>
		public bool IsPropertyChanged(BprInstSubProStateColumn column)
		{
			// Compares with the AcceptChanges snapshot, so it needs AcceptChanges to have run at
			// least once; unknown columns report false.
			switch (column)
			{
				case BprInstSubProStateColumn.InsId:
					return entityData.InsId != _originalData.InsId;
				case BprInstSubProStateColumn.PngId:
					return entityData.PngId != _originalData.PngId;
				case BprInstSubProStateColumn.ProId:
					return entityData.ProId != _originalData.ProId;
				case BprInstSubProStateColumn.SttId:
					return entityData.SttId != _originalData.SttId;
				case BprInstSubProStateColumn.SttCondition:
					return entityData.SttCondition != _originalData.SttCondition;
				case BprInstSubProStateColumn.VersionId:
					return entityData.VersionId != _originalData.VersionId;
				case BprInstSubProStateColumn.SttToken:
					return entityData.SttToken != _originalData.SttToken;
				default:
					return false;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the data in this table has changed since it was last accepted.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance has data changed; otherwise, <c>false</c>.
		/// </returns>
		public bool HasDataChanged()
		{
			// Check to see if any columns have changed
			return (
				false
				|| entityData.InsId != _originalData.InsId
				|| entityData.PngId != _originalData.PngId
				|| entityData.ProId != _originalData.ProId
				|| entityData.SttId != _originalData.SttId
				|| entityData.SttCondition != _originalData.SttCondition
				|| entityData.VersionId != _originalData.VersionId
				|| entityData.SttToken != _originalData.SttToken
				);

		}
		
		///<summary>
		/// Determines whether the specified <see cref="BprInstSubProStateBase"/> is equal to the current <see cref="BprInstSubProStateBase"/>.
		///</summary>
		///
		///<returns>
		/// true if the specified object  is equal to the current object; otherwise, false.
		///</returns>
		///
		///<param name="Object1">The <see cref="BprInstSubProStateBase"/> to compare with the current <see cref="BprInstSubProStateBase"/>.</param>
		public override bool Equals(object Object1)
		{
			try
			{
				// Any object that is not this type fails the cast and is treated as not equal.
				return Equals(this, (BprInstSubProStateBase)Object1);
			}
			catch (InvalidCastException)
			{
				return false;
			}
		}
		
		/// <summary>
		/// Serves as a hash function for this instance.
		/// </summary>
		/// <returns>A hash code for the current <see cref="BprInstSubProStateBase"/>.</returns>
		public override int GetHashCode()
		{
			// XOR of all columns; for example, equal InsId and PngId cancel out, so rows with
			// swapped values share a hash.
			return (InsId.GetHashCode() ^ PngId.GetHashCode() ^ ProId.GetHashCode() ^ SttId.GetHashCode() ^ SttCondition.GetHashCode() ^ VersionId.GetHashCode() ^ SttToken.GetHashCode());
		}

		/// <summary>
		/// Determines whether the specified <see cref="BprInstSubProStateBase"/> is equal to the current <see cref="BprInstSubProStateBase"/>.
		/// </summary>
		/// <param name="toObject">The <see cref="BprInstSubProStateBase"/> to compare with the current <see cref="BprInstSubProStateBase"/>.</param>
		/// <returns>
		/// 	<c>true</c> if the specified <see cref="BprInstSubProStateBase"/> is equal to the current <see cref="BprInstSubProStateBase"/>; otherwise, <c>false</c>.
		/// </returns>
		public virtual bool Equals(BprInstSubProStateBase toObject)
		{
			if (toObject == null) return false;
			return Equals(this, toObject);
		}
		
		/// <summary>
		/// Equalses the specified object1.
		/// </summary>
		/// <param name="Object1">The object1.</param>
		/// <param name="Object2">The object2.</param>
		/// <returns></returns>
		public static bool Equals(BprInstSubProStateBase Object1, BprInstSubProStateBase Object2)
		{
			// both are null
			if( Object1 == null && Object2 == null )
				return true;
			
			// one or the other is null, but not both
			if( (Object1 == null ^ Object2 == null ) )
				return false;

			// Every column, SttToken included, must match; the key object alone does not decide
			// equality.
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
   			if (Object1.SttId != Object2.SttId)
			{
				equal = false;
			}
   			if (Object1.SttCondition != Object2.SttCondition)
			{
				equal = false;
			}
   			if (Object1.VersionId != Object2.VersionId)
			{
				equal = false;
			}
   			if (Object1.SttToken != Object2.SttToken)
			{
				equal = false;
			}
			return equal;
		}
		#endregion
		
		#region IComponent Members
		/// <summary>
		/// Gets or sets the site.
		/// </summary>
		/// <value>The site.</value>
		[Browsable(false), XmlIgnore, SoapIgnore]
		public System.ComponentModel.ISite Site
		{
			get { return _site;}
			set { _site = value;}
		}
		#endregion
		
		#region IDisposable Members
		[field:NonSerialized]
		public event System.EventHandler Disposed;
		
		public virtual void Dispose()
		{
            // The parent link is cut before the Disposed event is raised.
            this.parentCollection = null;
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		
		protected virtual void Dispose(bool disposing)
		{
			if (disposing) 
			{
				EventHandler handler = Disposed;
				if (handler != null)
					handler(this, EventArgs.Empty);
			}
		}
		#endregion
		
		#region IEntity Members
		///<summary>
		/// Gets or sets the entity id.
		///</summary>
		[XmlIgnore]
		public virtual BprInstSubProStateKey EntityId
		{
			// Created lazily from the current column values and reused afterwards.
			get { return _entityId ?? (_entityId = new BprInstSubProStateKey(this)); }
			set 
			{ 
				// Assigning a key binds it to this entity, so later key edits flow back into these
				// properties.
				if (value != null) value.Entity = this;
				_entityId = value;
			}
		}

		///<summary>
		/// Gets or sets the current state of this object in the container.
		///</summary>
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
		///<summary>
		/// Entity tracking key.
		///</summary>
		[XmlIgnore]
		public override string EntityTrackingKey 
		{
			get 
			{ 
				// Example: InsId 1, PngId 2, ProId 3, SttId 4, SttCondition 5, VersionId 6 gives
				// "BprInstSubProState|1|2|3|4|5|6"; SttToken is left out.
				return entityTrackingKey ?? 
				(
					entityTrackingKey = new StringBuilder("BprInstSubProState")
										.Append("|").Append( this.InsId.ToString() )
										.Append("|").Append( this.PngId.ToString() )
										.Append("|").Append( this.ProId.ToString() )
										.Append("|").Append( this.SttId.ToString() )
										.Append("|").Append( this.SttCondition.ToString() )
										.Append("|").Append( this.VersionId.ToString() ).ToString()
				); 
			}
			set 
			{ 
				// A null assignment is ignored, so the cached or computed key is kept.
				if (value != null) entityTrackingKey = value; 
			}
		}

		#endregion

		#region ToString Method
		///<summary>
		/// Returns a String that represents the current object.
		///</summary>
		public override string ToString()
		{
			// Index 8 is the runtime type, written first; index 7 is the line break ending each
			// line.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture,
				"{8}{7}- InsId: {0}{7}- PngId: {1}{7}- ProId: {2}{7}- SttId: {3}{7}- SttCondition: {4}{7}- VersionId: {5}{7}- SttToken: {6}{7}",
				this.InsId,
				this.PngId,
				this.ProId,
				this.SttId,
				this.SttCondition,
				this.VersionId,
				this.SttToken,
				Environment.NewLine,
				this.GetType());
		}
		#endregion
		
		#region Inner Data Class
		[Serializable]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal class BprInstSubProStateEntityData : ICloneable
		{
			#region EntityState for BprInstSubProStateEntityData
			/// <summary>
			/// Fresh data starts as Added, so a new entity counts as unsaved until its state is set
			/// otherwise.
			/// </summary>
			private EntityState currentEntityState = EntityState.Added;
			
			/// <summary>
			/// The <see cref="EntityState"/> for this Entity.
			/// </summary>
			[Browsable(false), XmlIgnore]
			public EntityState EntityState
			{
				get
				{
					return currentEntityState;
				}
				set
				{
					currentEntityState = value;
				}
			}
			#endregion
				
			#region Data Properties

			public int InsId;
			public int OriginalInsId;
			
			public int PngId;
			public int OriginalPngId;
			
			public int ProId;
			public int OriginalProId;
			
			public int SttId;
			public int OriginalSttId;
			
			public int SttCondition;
			public int OriginalSttCondition;
			
			public int VersionId;
			public int OriginalVersionId;
			
			public int SttToken;
			#endregion
		
		
			/// <summary>
			/// Creates a new <see cref="BprInstSubProStateEntityData"/> instance.
			/// </summary>
			public object Clone()
			{
				BprInstSubProStateEntityData _tmp = new BprInstSubProStateEntityData();
				
					_tmp.InsId = this.InsId;
					_tmp.OriginalInsId = this.OriginalInsId;
					_tmp.PngId = this.PngId;
					_tmp.OriginalPngId = this.OriginalPngId;
					_tmp.ProId = this.ProId;
					_tmp.OriginalProId = this.OriginalProId;
					_tmp.SttId = this.SttId;
					_tmp.OriginalSttId = this.OriginalSttId;
					_tmp.SttCondition = this.SttCondition;
					_tmp.OriginalSttCondition = this.OriginalSttCondition;
					_tmp.VersionId = this.VersionId;
					_tmp.OriginalVersionId = this.OriginalVersionId;
					_tmp.SttToken = this.SttToken;

				_tmp.EntityState = this.EntityState;
				return _tmp;
			}
		} // End Inner Class
		#endregion	
	}	

	#region BprInstSubProStateEventArgs class
	
	/// <summary>
	/// Provides data for the ColumnChanging and ColumnChanged events.
	/// </summary>
	public class BprInstSubProStateEventArgs : System.EventArgs
	{
		#region Private members
		private BprInstSubProStateColumn column;
		private object value;
		#endregion
		
		#region Constructors
		/// <summary>
		/// Creates a new BprInstSubProStateEventArgs.
		/// </summary>
		/// <param name="column">The <seealso cref="BprInstSubProStateColumn"/> being changed.</param>
		public BprInstSubProStateEventArgs(BprInstSubProStateColumn column)
		{
			this.column = column;
		}

		/// <summary>
		/// Creates a new BprInstSubProStateEventArgs.
		/// </summary>
		/// <param name="column">The <see cref="BprInstSubProStateColumn"/> being changed.</param>
		/// <param name="value">The new value.</param>
		public BprInstSubProStateEventArgs(BprInstSubProStateColumn column, object value)
		{
			this.column = column;
			this.value = value;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the <see cref="BprInstSubProStateColumn"/> being changed.
		/// </summary>
		public BprInstSubProStateColumn Column
		{
			get { return column; }
		}
		/// <summary>
		/// Gets the new <see cref="BprInstSubProStateColumn"/> value.
		/// </summary>
		public object Value
		{
			get { return this.value; }
		}
		#endregion
	}
	#endregion


	#region BprInstSubProStateComparer
	/// <summary>
	/// This class is an implementation of the <see cref="IComparer"/> interface 
	/// that can be used to sort or compare two <see cref="BprInstSubProState"/> entity objects.
	/// </summary>
	public class BprInstSubProStateComparer : System.Collections.Generic.IComparer<BprInstSubProState>
	{
		#region Private members
		private BprInstSubProStateColumn whichComparison;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes an instance of the BprInstSubProStateComparer class.
		/// </summary>
		public BprInstSubProStateComparer(){ this.whichComparison = BprInstSubProStateColumn.InsId; }
		
		/// <summary>
		/// Initializes an instance of the BprInstSubProStateComparer class.
		/// </summary>
		public BprInstSubProStateComparer(BprInstSubProStateColumn column)
		{
			whichComparison = column;
		}
		#endregion
		
		#region IComparer<BprInstSubProState> Members
		///<summary>
		///Returns a value indicating whether two objects are equal.
		///</summary>
		///
		///<returns>
		///true if the values are equal; otherwise, false.
		///</returns>
		///
		///<param name="a">The first object to compare. </param>
		///<param name="b">The second object to compare. </param>
		public bool Equals(BprInstSubProState a, BprInstSubProState b)
		{
			return Compare(a,b) == 0;
		}
		
		///<summary>
		/// Gets a hash code for an entity.
		///</summary>
		public int GetHashCode(BprInstSubProState entity)
		{
			return entity.GetHashCode();
		}

		///<summary>
		///Compares two BprInstSubProState objects and return an indication of their relative values.
		///</summary>
		///
		///<returns>
		/// Less than zero if the first object is less then the second.
		/// Zero if they are equal.
		/// Greater than zero if the first object is greater than the second.
		///</returns>
		///
		///<param name="a">The first object to compare. </param>
		///<param name="b">The second object to compare. </param>
		public int Compare(BprInstSubProState a, BprInstSubProState b)
		{
			// The column enum name is passed as the property name to compare, so enum member names
			// must match property names.
			EntityPropertyComparer comparer = new EntityPropertyComparer(whichComparison.ToString());
			return comparer.Compare(a,b);
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Gets or sets a value indicating which column to be compared on.
		/// </summary>
		public BprInstSubProStateColumn WhichComparison
		{
			get { return whichComparison; }
			set { whichComparison = value; }
		}
		#endregion
	}
	#endregion

	#region BprInstSubProActivityEventArgs class
	
	/// <summary>
	/// Provides data for the ColumnChanging and ColumnChanged events.
	/// </summary>
	public class BprInstSubProActivityEventArgs : System.EventArgs
	{
		#region Private members
		private BprInstSubProActivityColumn column;
		private object value;
		#endregion
		
		#region Constructors
		/// <summary>
		/// Creates a new BprInstSubProActivityEventArgs.
		/// </summary>
		/// <param name="column">The <seealso cref="BprInstSubProActivityColumn"/> being changed.</param>
		public BprInstSubProActivityEventArgs(BprInstSubProActivityColumn column)
		{
			this.column = column;
		}

		/// <summary>
		/// Creates a new BprInstSubProActivityEventArgs.
		/// </summary>
		/// <param name="column">The <see cref="BprInstSubProActivityColumn"/> being changed.</param>
		/// <param name="value">The new value.</param>
		public BprInstSubProActivityEventArgs(BprInstSubProActivityColumn column, object value)
		{
			this.column = column;
			this.value = value;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the <see cref="BprInstSubProActivityColumn"/> being changed.
		/// </summary>
		public BprInstSubProActivityColumn Column
		{
			get { return column; }
		}
		/// <summary>
		/// Gets the new <see cref="BprInstSubProActivityColumn"/> value.
		/// </summary>
		public object Value
		{
			get { return this.value; }
		}
		#endregion
	}
	#endregion


	#region BprInstSubProActivityComparer
	/// <summary>
	/// This class is an implementation of the <see cref="IComparer"/> interface 
	/// that can be used to sort or compare two <see cref="BprInstSubProActivity"/> entity objects.
	/// </summary>
	public class BprInstSubProActivityComparer : System.Collections.Generic.IComparer<BprInstSubProActivity>
	{
		#region Private members
		private BprInstSubProActivityColumn whichComparison;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes an instance of the BprInstSubProActivityComparer class.
		/// </summary>
		public BprInstSubProActivityComparer(){ this.whichComparison = BprInstSubProActivityColumn.InsId; }
		
		/// <summary>
		/// Initializes an instance of the BprInstSubProActivityComparer class.
		/// </summary>
		public BprInstSubProActivityComparer(BprInstSubProActivityColumn column)
		{
			whichComparison = column;
		}
		#endregion
		
		#region IComparer<BprInstSubProActivity> Members
		///<summary>
		///Returns a value indicating whether two objects are equal.
		///</summary>
		///
		///<returns>
		///true if the values are equal; otherwise, false.
		///</returns>
		///
		///<param name="a">The first object to compare. </param>
		///<param name="b">The second object to compare. </param>
		public bool Equals(BprInstSubProActivity a, BprInstSubProActivity b)
		{
			return Compare(a,b) == 0;
		}
		
		///<summary>
		/// Gets a hash code for an entity.
		///</summary>
		public int GetHashCode(BprInstSubProActivity entity)
		{
			return entity.GetHashCode();
		}

		///<summary>
		///Compares two BprInstSubProActivity objects and return an indication of their relative values.
		///</summary>
		///
		///<returns>
		/// Less than zero if the first object is less then the second.
		/// Zero if they are equal.
		/// Greater than zero if the first object is greater than the second.
		///</returns>
		///
		///<param name="a">The first object to compare. </param>
		///<param name="b">The second object to compare. </param>
		public int Compare(BprInstSubProActivity a, BprInstSubProActivity b)
		{
			EntityPropertyComparer comparer = new EntityPropertyComparer(whichComparison.ToString());
			return comparer.Compare(a,b);
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Gets or sets a value indicating which column to be compared on.
		/// </summary>
		public BprInstSubProActivityColumn WhichComparison
		{
			get { return whichComparison; }
			set { whichComparison = value; }
		}
		#endregion
	}
	#endregion
}
