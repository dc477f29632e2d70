namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	#region Using Directives
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	using System.Collections;
	using System.ComponentModel;
	using System.Globalization;
	using System.Runtime.Serialization;
	using System.Text;
	using System.Xml;
	using System.Xml.Serialization;
	#endregion
	/// <summary>
	///		This class encapsulates the 'BprInstances' table
	/// </summary>
	[DataObject, Serializable, CLSCompliant(true)]
	[DataContract]
	public abstract class BprInstancesBase : EntityBase, JALREVIK.BPMSuite.Services.BPService.Entities.IBprInstances, IEntityId<BprInstancesKey>, IEntity,
ICloneable, IEditableObject, IComponent, IDisposable, INotifyPropertyChanged
	{	
		#region Variable Declarations

		[NonSerialized]
		private TList<BprInstances> parentCollection;
		bool inTxn = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstancesBase"/> class.
		/// </summary>
		public BprInstancesBase()
		{
			entityData = new BprInstancesEntityData();
			backupData = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstancesBase"/> class.
		/// </summary>
		/// <param name="pngInsId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="versionId"></param>
		/// <param name="insDate"></param>
		/// <param name="insOrigin"></param>
		/// <param name="pngInsIdMonoInst"></param>
		/// <param name="insIdParent"></param>
		/// <param name="insState"></param>
		/// <param name="insStateLog"></param>
		public BprInstancesBase(int pngInsId, int pngId, int proId, int versionId, DateTime insDate, Byte[] insOrigin, int? pngInsIdMonoInst, int? insIdParent, int? insState, Byte[] insStateLog)
		{
			this.entityData = new BprInstancesEntityData();
			this.backupData = null;

			this.PngInsId = pngInsId;
			this.PngId = pngId;
			this.ProId = proId;
			this.VersionId = versionId;
			this.InsDate = insDate;
			this.InsOrigin = insOrigin;
			this.PngInsIdMonoInst = pngInsIdMonoInst;
			this.InsIdParent = insIdParent;
			this.InsState = insState;
			this.InsStateLog = insStateLog;

		}

		/// <summary>
		/// 	Creates a new <see cref="BprInstances"/> instance.
		/// </summary>
		/// <param name="pngInsId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="versionId"></param>
		/// <param name="insDate"></param>
		/// <param name="insOrigin"></param>
		/// <param name="pngInsIdMonoInst"></param>
		/// <param name="insIdParent"></param>
		/// <param name="insState"></param>
		/// <param name="insStateLog"></param>
		public static BprInstances CreateBprInstances(int pngInsId, int pngId, int proId, int versionId, DateTime insDate, Byte[] insOrigin, int? pngInsIdMonoInst, int? insIdParent, int? insState, Byte[] insStateLog)
		{
			BprInstances newBprInstances = new BprInstances();
			newBprInstances.PngInsId = pngInsId;
			newBprInstances.PngId = pngId;
			newBprInstances.ProId = proId;
			newBprInstances.VersionId = versionId;
			newBprInstances.InsDate = insDate;
			newBprInstances.InsOrigin = insOrigin;
			newBprInstances.PngInsIdMonoInst = pngInsIdMonoInst;
			newBprInstances.InsIdParent = insIdParent;
			newBprInstances.InsState = insState;
			newBprInstances.InsStateLog = insStateLog;
			return newBprInstances;
		}
		#endregion
		
		#region Properties	
			
		/// <summary>
		///		Gets or sets the InsId property. 
		/// </summary>
		[DataMember]		
		[ReadOnly(false)]
		[Description("")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(true, true, false)]
		public virtual int InsId
		{
			get
			{
				return entityData.InsId; 
			}

			set
			{
				// Assigning the current value does nothing: no events fire and the state does not
				// change.
				if (entityData.InsId == value)
					return;

				// OnColumnChanging receives the old value and OnColumnChanged the new one, so
				// ColumnChanging handlers see the value before the change and ColumnChanged
				// handlers see it after.
				OnColumnChanging(BprInstancesColumn.InsId, entityData.InsId);
				entityData.InsId = value;
				// The key object is kept in step with the new InsId. EntityTrackingKey is built
				// only once, so it keeps the InsId that was current when it was first read.
				EntityId.InsId = value;
				// While deserializing, assigning values must not mark the entity as Changed; only
				// an Unchanged entity becomes Changed, so Added and other states are kept.
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}

				OnColumnChanged(BprInstancesColumn.InsId, entityData.InsId);
				OnPropertyChanged("InsId");
			}					
		}

		/// <summary>
		///		Gets or sets the PngInsId property. 
		/// </summary>
		[DataMember]		
		[Description("")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, false)]
		public virtual int PngInsId
		{
			get
			{
				return entityData.PngInsId; 
			}

			set
			{
				if (entityData.PngInsId == value)
					return;

				OnColumnChanging(BprInstancesColumn.PngInsId, entityData.PngInsId);
				entityData.PngInsId = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}

				OnColumnChanged(BprInstancesColumn.PngInsId, entityData.PngInsId);
				OnPropertyChanged("PngInsId");
			}					
		}

		/// <summary>
		///		Gets or sets the PngId property. 
		/// </summary>
		[DataMember]		
		[Description("")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, false)]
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

				OnColumnChanging(BprInstancesColumn.PngId, entityData.PngId);
				entityData.PngId = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}

				OnColumnChanged(BprInstancesColumn.PngId, entityData.PngId);
				OnPropertyChanged("PngId");
			}					
		}

		/// <summary>
		///		Gets or sets the ProId property. 
		/// </summary>
		[DataMember]		
		[Description("")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, false)]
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

				OnColumnChanging(BprInstancesColumn.ProId, entityData.ProId);
				entityData.ProId = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}

				OnColumnChanged(BprInstancesColumn.ProId, entityData.ProId);
				OnPropertyChanged("ProId");
			}					
		}

		/// <summary>
		///		Gets or sets the VersionId property. 
		/// </summary>
		[DataMember]		
		[Description("")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, false)]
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

				OnColumnChanging(BprInstancesColumn.VersionId, entityData.VersionId);
				entityData.VersionId = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}

				OnColumnChanged(BprInstancesColumn.VersionId, entityData.VersionId);
				OnPropertyChanged("VersionId");
			}					
		}

		/// <summary>
		///		Gets or sets the InsDate property. 
		/// </summary>
		[DataMember]		
		[Description("")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, false)]
		public virtual DateTime InsDate
		{
			get
			{
				return entityData.InsDate; 
			}

			set
			{
				if (entityData.InsDate == value)
					return;

				OnColumnChanging(BprInstancesColumn.InsDate, entityData.InsDate);
				entityData.InsDate = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}

				OnColumnChanged(BprInstancesColumn.InsDate, entityData.InsDate);
				OnPropertyChanged("InsDate");
			}//end of set method				
		}

		/// <summary>
		///		Gets or sets the InsOrigin property. 
		/// </summary>
		[DataMember, XmlElement(IsNullable = true)]
		[Description("")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, true)]
		public virtual Byte[] InsOrigin
		{
			get
			{
				return entityData.InsOrigin; 
			}

			set
			{
				// Byte arrays are compared by reference, so assigning another array with the same
				// bytes still counts as a change.
				if (entityData.InsOrigin == value)
					return;

				OnColumnChanging(BprInstancesColumn.InsOrigin, entityData.InsOrigin);
				entityData.InsOrigin = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}

				OnColumnChanged(BprInstancesColumn.InsOrigin, entityData.InsOrigin);
				OnPropertyChanged("InsOrigin");
			}					
		}

		/// <summary>
		///		Gets or sets the PngInsIdMonoInst property. 
		/// </summary>
		[DataMember, XmlElement(IsNullable = true)]
		[Description("")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, true)]
		public virtual int? PngInsIdMonoInst
		{
			get
			{
				return entityData.PngInsIdMonoInst; 
			}

			set
			{
				if (entityData.PngInsIdMonoInst == value)
					return;

				OnColumnChanging(BprInstancesColumn.PngInsIdMonoInst, entityData.PngInsIdMonoInst);
				entityData.PngInsIdMonoInst = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}

				OnColumnChanged(BprInstancesColumn.PngInsIdMonoInst, entityData.PngInsIdMonoInst);
				OnPropertyChanged("PngInsIdMonoInst");
			}					
		}

		/// <summary>
		///		Gets or sets the InsIdParent property. 
		/// </summary>
		[DataMember, XmlElement(IsNullable = true)]
		[Description("")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, true)]
		public virtual int? InsIdParent
		{
			get
			{
				return entityData.InsIdParent; 
			}

			set
			{
				if (entityData.InsIdParent == value)
					return;

				OnColumnChanging(BprInstancesColumn.InsIdParent, entityData.InsIdParent);
				entityData.InsIdParent = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}

				OnColumnChanged(BprInstancesColumn.InsIdParent, entityData.InsIdParent);
				OnPropertyChanged("InsIdParent");
			}					
		}

		/// <summary>
		///		Gets or sets the InsState property. 
		/// </summary>
		[DataMember, XmlElement(IsNullable = true)]
		[Description("")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, true)]
		public virtual int? InsState
		{
			get
			{
				return entityData.InsState; 
			}

			set
			{
				if (entityData.InsState == value)
					return;

				OnColumnChanging(BprInstancesColumn.InsState, entityData.InsState);
				entityData.InsState = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}

				OnColumnChanged(BprInstancesColumn.InsState, entityData.InsState);
				OnPropertyChanged("InsState");
			}					
		}

		/// <summary>
		///		Gets or sets the InsStateLog property. 
		/// </summary>
		[DataMember, XmlElement(IsNullable = true)]
		[Description("")]
		[Bindable(BindableSupport.Yes)]
		[DataObjectField(false, false, true)]
		public virtual Byte[] InsStateLog
		{
			get
			{
				return entityData.InsStateLog; 
			}

			set
			{
				if (entityData.InsStateLog == value)
					return;

				OnColumnChanging(BprInstancesColumn.InsStateLog, entityData.InsStateLog);
				entityData.InsStateLog = value;
				if (!_deserializing)
				{
					if (this.EntityState == EntityState.Unchanged)
					{
						this.EntityState = EntityState.Changed;
					}
				}

				OnColumnChanged(BprInstancesColumn.InsStateLog, entityData.InsStateLog);
				OnPropertyChanged("InsStateLog");
			}					
		}

		#endregion
		#region Source Based Properties
		#endregion
		
		#region String Property Lengths

		#endregion
		
		#region Validation
		/// <summary>
		/// Add the validation rules
		/// </summary>
		protected override void AddValidationRules() 
		{
		}

		#endregion
		
		#region Methods
		/// <summary>
		/// Gets tablename
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override string TableName
		{
			get { return "BprInstances"; }
		}
	
		/// <summary>
		/// gets Table ColumnList
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override string[] TableColumns { 	
			get 
			{ 
				return new string[] {"InsId",
"PngInsId",
"PngId",
"ProId",
"VersionId",
"InsDate",
"InsOrigin",
"PngInsIdMonoInst",
"InsIdParent",
"InsState",
"InsStateLog"};
			} 		
		}
	

		#endregion
		#region Cancel Event

		/// <summary>
		/// The delegate for the CancelAddNew event handler
		/// </summary>
		public delegate void CancelAddNewEventHandler(object sender, System.EventArgs e);	
		/// <summary>
		/// Occurs when a user cancels the addition of a new BprInstances. 
		/// </summary>
		[field:NonSerialized]
		public event CancelAddNewEventHandler CancelAddNew;	
		/// <summary>
		/// Raises the CancelAddNew event.
		/// </summary>
		public void OnCancelAddNew()
		{	
			if (!SuppressEntityEvents)
			{
				if (CancelAddNew != null)	
				{	
					CancelAddNew(this, System.EventArgs.Empty);
				}
			}
		}

		#endregion

		#region IEditableObject Members

		/// <summary>
		/// Together with CancelEdit and EndEdit this gives the single-level edit used by
		/// data-binding grids; inTxn records whether an edit is open.
		/// </summary>
		void IEditableObject.BeginEdit()
		{
			if (!inTxn)
			{
				// The snapshot is taken only on the first BeginEdit; nested BeginEdit calls keep
				// the first backup, so CancelEdit goes back to the state before the outermost
				// edit.
				this.backupData = this.entityData.Clone() as BprInstancesEntityData;
				inTxn = true;
			}
		}

		void IEditableObject.CancelEdit()
		{
			if (inTxn)
			{
				// The whole data object is replaced by the backup, which brings back the values
				// and the EntityState together; the setters are not used, so no column events fire
				// for the restored values.
				this.entityData = this.backupData;
				this.backupData = null;
				inTxn = false;

				// A row that was added through data binding and is cancelled before EndEdit is
				// taken out of its owning list, so a cancelled new row does not stay behind.
				if (this.bindingIsNew)
				{
					if (parentCollection != null)
					{
						parentCollection.Remove((BprInstances)this);
					}
				}
		
			}
		}

		void IEditableObject.EndEdit()
		{				
			if (inTxn)
			{
				this.backupData = null;
				
				// The state changes only when IsDirty is true; an edit that changed nothing leaves
				// the EntityState as it was.
				if (this.IsDirty)
				{
					// A binding-created row becomes Added rather than Changed, because it has
					// never been stored.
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
				
				// bindingIsNew is cleared whether or not anything changed, so a later CancelEdit
				// no longer removes this row from the parent collection.
				this.bindingIsNew = false;	
				inTxn = false;
			}
		}

		#endregion

		#region ParentCollection
		/// <summary>
		/// Gets or sets the ParentCollection
		/// </summary>        
		[XmlIgnore, Browsable(false)]
		public override object ParentCollection
		{
			get
			{ 
				return parentCollection; 
			}

			set
			{ 
				parentCollection = value as TList<BprInstances>; 
			}
		}
		
		private void OnEntityChanged()
		{
			if (!SuppressEntityEvents)
			{	
				// While an IEditableObject edit is open the parent list is not told about each
				// column change; it is told about changes made outside an edit.
				if (!inTxn && this.ParentCollection != null)
					((TList<BprInstances>)this.ParentCollection).EntityChanged(this as BprInstances);
			}
		}		
		#endregion

		#region Copy Methods
		/// <summary>
		/// 	Returns a copy of this instance.
		/// 	Note that any collection, or child collections are [b]not[/b] copied.
		/// </summary>
		/// <returns>A new BprInstances instance.</returns>
		public virtual BprInstances Copy()
		{
			BprInstances copy = new BprInstances();
			// Events are suppressed while the copy is filled, so the setters do not notify
			// listeners or a parent collection. The EntityState is then set to match the source,
			// replacing the Changed state the setters produce.
			copy.SuppressEntityEvents = true;
			copy.InsId = this.InsId;
			copy.PngInsId = this.PngInsId;
			copy.PngId = this.PngId;
			copy.ProId = this.ProId;
			copy.VersionId = this.VersionId;
			copy.InsDate = this.InsDate;
			// The arrays are shared with the source, not duplicated; use DeepCopy for a separate
			// copy.
			copy.InsOrigin = this.InsOrigin;
			copy.PngInsIdMonoInst = this.PngInsIdMonoInst;
			copy.InsIdParent = this.InsIdParent;
			copy.InsState = this.InsState;
			copy.InsStateLog = this.InsStateLog;
			copy.EntityState = this.EntityState;
			copy.SuppressEntityEvents = false;
			return copy;
		}
		
		/// <summary>
		/// 	Creates a copy of the current instance as a new instance, then casts the 
		/// 	result to an object.
		/// </summary>
		/// <returns>A copy of the current instance</returns>
		public object Clone()
		{
			return this.Copy();
		}

		/// <summary>
		/// 	Returns a copy of the given object through its <see cref="ICloneable"/> implementation.
		/// </summary>
	 	public static object MakeCopyOf(object x)
		{
			// A null argument gives null back; an object without ICloneable raises
			// NotSupportedException.
			if (x == null)
				return null;

			if (x is System.ICloneable)
				return ((System.ICloneable)x).Clone();
			else
				throw new System.NotSupportedException("Object Does Not Implement the ICloneable Interface.");
		}
		
		/// <summary>
		/// 	Returns a deep/full copy of the Current <see cref="BprInstances"/> instance.
		/// </summary>
		/// <returns></returns>	
		public virtual BprInstances DeepCopy()
		{
			return EntityHelper.Clone<BprInstances>(this as BprInstances);
		}
	#endregion		
		
		#region Data Properties

		/// <summary>
		///		Cancels the changes made to this <see cref="BprInstances"/> instance.
		/// </summary>
		public override void CancelChanges()
		{
			(this as IEditableObject).CancelEdit();
			if (this._originalData != null)
			{
				entityData = this._originalData.Clone() as BprInstancesEntityData;
			}
		}

		/// <summary>
		/// Accepts the changes made to this instance.
		/// </summary>
		public override void AcceptChanges()
		{
			base.AcceptChanges();
			this._originalData = null;
			// The original snapshot is a separate clone, so later edits to entityData do not alter
			// the baseline. Byte arrays are shared by reference, not duplicated.
			this._originalData = entityData.Clone() as BprInstancesEntityData;
		}		
			
		/// <summary>
		/// Determines whether a column value has changed.
		/// </summary>
		public bool IsPropertyChanged(BprInstancesColumn column)
		{
			switch (column)
			{
				case BprInstancesColumn.InsId:
					// _originalData is set only by AcceptChanges; before that this method and
					// HasDataChanged throw NullReferenceException for every listed column.
					return entityData.InsId != _originalData.InsId;
				case BprInstancesColumn.PngInsId:
					return entityData.PngInsId != _originalData.PngInsId;
				case BprInstancesColumn.PngId:
					return entityData.PngId != _originalData.PngId;
				case BprInstancesColumn.ProId:
					return entityData.ProId != _originalData.ProId;
				case BprInstancesColumn.VersionId:
					return entityData.VersionId != _originalData.VersionId;
				case BprInstancesColumn.InsDate:
					return entityData.InsDate != _originalData.InsDate;
				case BprInstancesColumn.InsOrigin:
					// Byte arrays are compared by reference, so a new array holding the same bytes
					// counts as a change, and editing an array in place does not.
					return entityData.InsOrigin != _originalData.InsOrigin;
				case BprInstancesColumn.PngInsIdMonoInst:
					return entityData.PngInsIdMonoInst != _originalData.PngInsIdMonoInst;
				case BprInstancesColumn.InsIdParent:
					return entityData.InsIdParent != _originalData.InsIdParent;
				case BprInstancesColumn.InsState:
					return entityData.InsState != _originalData.InsState;
				case BprInstancesColumn.InsStateLog:
					return entityData.InsStateLog != _originalData.InsStateLog;
				// Columns not listed here always report no change.
				default:
					return false;
			}
		}

		/// <summary>
		/// Returns true if the current object has been modified.
		/// </summary>
		/// <returns></returns>
		public bool HasDataChanged()
		{
			// This gives the same result as testing IsPropertyChanged for every column, including
			// the reference comparison of the two byte arrays.
			return 	false
			 || entityData.InsId != _originalData.InsId
			 || entityData.PngInsId != _originalData.PngInsId
			 || entityData.PngId != _originalData.PngId
			 || entityData.ProId != _originalData.ProId
			 || entityData.VersionId != _originalData.VersionId
			 || entityData.InsDate != _originalData.InsDate
			 || entityData.InsOrigin != _originalData.InsOrigin
			 || entityData.PngInsIdMonoInst != _originalData.PngInsIdMonoInst
			 || entityData.InsIdParent != _originalData.InsIdParent
			 || entityData.InsState != _originalData.InsState
			 || entityData.InsStateLog != _originalData.InsStateLog;
		}
		#endregion

		#region Object overrides
		/// <summary>
		/// Returns true if the both BprInstancesBase instances are equal
		/// </summary>
		/// <param name="Object1">The instance to compare to.</param>
        /// <returns>true if the both BprInstances instances are equal; false otherwise.</returns>
		public override bool Equals(object Object1)
		{
			// Two instances are equal when every column value matches; identity and EntityState
			// are not compared. Anything that is not a BprInstancesBase is never equal.
			return (Object1 is BprInstancesBase) && Equals(this, (BprInstancesBase) Object1);
		}

		/// <summary>
        /// Returns a hashcode for this instance.
        /// </summary>
		/// <returns>A hashcode representation of the current instance.</returns>
		public override int GetHashCode()
		{
			// The hash mixes every column with XOR. For a byte array ToString gives only the type
			// name, so the hash depends only on whether the array is null, not on its contents.
			return this.InsId.GetHashCode() ^ 				
				this.PngInsId.GetHashCode() ^ 				
				this.PngId.GetHashCode() ^ 				
				this.ProId.GetHashCode() ^ 				
				this.VersionId.GetHashCode() ^ 				
				this.InsDate.GetHashCode() ^ 				
				(this.InsOrigin == null ? string.Empty : this.InsOrigin.ToString()).GetHashCode() ^ 				
				(!this.PngInsIdMonoInst.HasValue ? string.Empty : this.PngInsIdMonoInst.Value.ToString()).GetHashCode() ^ 				
				(!this.InsIdParent.HasValue ? string.Empty : this.InsIdParent.Value.ToString()).GetHashCode() ^ 				
				(!this.InsState.HasValue ? string.Empty : this.InsState.Value.ToString()).GetHashCode() ^ 				
				(this.InsStateLog == null ? string.Empty : this.InsStateLog.ToString()).GetHashCode(); 
		}

		/// <summary>
		/// Returns true if the both instances are equal.
		/// </summary>
		/// <param name="toObject">The instance to compare to.</param>
		/// <returns>true if both instances are equal; false otherwise.</returns>
		public virtual bool Equals(BprInstancesBase toObject)
		{
   			if (toObject == null) 
				{ 
					return false; 
				}
			return Equals(this, toObject);
		}

		/// <summary>
		/// Returns true if the both BprInstancesBase instances are equal
		/// </summary>
		/// <param name="Object1">The first instance</param>
		/// <param name="Object2">The second instance</param>
        /// <returns>true if the both BprInstancesBase instances are equal; false otherwise.</returns>
		public static bool Equals(JALREVIK.BPMSuite.Services.BPService.Entities.BprInstancesBase Object1, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstancesBase Object2) 
		{ 
			// both are null
			if (Object1 == null && Object2 == null)
			{
				return true; 
			}

			// one is null, but not both
	   		if (Object1 == null ^ Object2 == null)			
			{
				return false; 
			}

			bool tempresult = true;
			tempresult = tempresult && (Object1.InsId == Object2.InsId);
			tempresult = tempresult && (Object1.PngInsId == Object2.PngInsId);
			tempresult = tempresult && (Object1.PngId == Object2.PngId);
			tempresult = tempresult && (Object1.ProId == Object2.ProId);
			tempresult = tempresult && (Object1.VersionId == Object2.VersionId);
			tempresult = tempresult && (Object1.InsDate == Object2.InsDate);

			// A column that is null on both sides counts as equal and leaves the result unchanged;
			// a column that is null on one side only ends the comparison with false.
			if (Object1.InsOrigin != null && Object2.InsOrigin != null)
			{
				// This is a reference comparison of the arrays, so two copies with the same bytes
				// are not equal here.
				tempresult = tempresult && (Object1.InsOrigin == Object2.InsOrigin);
			}
			else if (Object1.InsOrigin == null ^ Object2.InsOrigin == null)
			{
				
				return false; // one is null, but not both
			}

			if (Object1.PngInsIdMonoInst != null && Object2.PngInsIdMonoInst != null)
			{
				tempresult = tempresult && (Object1.PngInsIdMonoInst == Object2.PngInsIdMonoInst);
			}
			else if (Object1.PngInsIdMonoInst == null ^ Object2.PngInsIdMonoInst == null)
			{
				
				return false; // one is null, but not both
			}

			if (Object1.InsIdParent != null && Object2.InsIdParent != null)
			{
				tempresult = tempresult && (Object1.InsIdParent == Object2.InsIdParent);
			}
			else if (Object1.InsIdParent == null ^ Object2.InsIdParent == null)
			{
				
				return false; // one is null, but not both
			}

			if (Object1.InsState != null && Object2.InsState != null)
			{
				tempresult = tempresult && (Object1.InsState == Object2.InsState);
			}
			else if (Object1.InsState == null ^ Object2.InsState == null)
			{
				
				return false; // one is null, but not both
			}

			if (Object1.InsStateLog != null && Object2.InsStateLog != null)
			{
				tempresult = tempresult && (Object1.InsStateLog == Object2.InsStateLog);
			}
			else if (Object1.InsStateLog == null ^ Object2.InsStateLog == null)
			{
				
				return false; // one is null, but not both
			}

			return tempresult;
		}

		#endregion

		#region ICloneable Members

		#endregion

		#region IComponent Members

		

		/// <summary>
		/// Gets or sets the site
		/// </summary>
		[XmlIgnore, SoapIgnore, Browsable(false)]
		public ISite Site
		{
			get { return _site; }
			set { _site = value; }
		}

		#endregion
		
		#region IDisposable Members

		/// <summary>
		/// 	Disposes this instance.
		/// </summary>
		[field:NonSerialized]
		public event EventHandler Disposed;
		
		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public virtual void Dispose()
		{
			// The link to the owning list is removed before Disposed is raised; the entity is not
			// removed from that list here.
			this.parentCollection = null;
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if ( disposing )
			{
				EventHandler eh = Disposed;
				if (eh != null)
					eh(this, EventArgs.Empty);
			}
		}
		#endregion
		
		#region Identity/Linking - Add if Necessary

		/// <summary>
		///		Gets or sets the BprInstancesKey for this BprInstances.
		/// </summary>
		[XmlIgnore]
		public virtual BprInstancesKey EntityId
		{
			get
			{
				if (_entityId == null)
				{
					// The key is created on first use and reused afterwards.
					_entityId = new BprInstancesKey(this);
				}
				
				return _entityId;
			}
			set
			{
				// Assigning a key links it back to this entity; assigning null clears the key, and
				// the next read creates a new one.
				if ( value != null)
					value.Entity = (BprInstances) this;
					
				_entityId = value;
			}
		}
		#endregion

		#region Inherited Properties

		/// <summary>
		/// Determines the state of the entity
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public override EntityState EntityState 
		{
			get { return entityData.EntityState; }
			// EntityState lives inside entityData, so anything that swaps entityData (CancelEdit,
			// CancelChanges, deserialization) also swaps the state that was stored with that
			// snapshot.
			set { entityData.EntityState = value;}
		}

		/// <summary>
		/// The entity Tracking key
		/// </summary>
		[XmlIgnore]
		public override string EntityTrackingKey
		{
			get
			{
				if( entityTrackingKey == null )
				{
					// Example: with InsId 42 the key is "BprInstances|42".
					entityTrackingKey = new StringBuilder("BprInstances").Append("|").Append(this.InsId.ToString()).ToString();
				}
				return entityTrackingKey;
			}
			set
			{
				// Null is ignored, so the key cannot be cleared through this setter.
				if(value != null)
					entityTrackingKey = value;
			}
		}
		#endregion
		
		#region List Methods
		
		#endregion

		#region To String
		/// <summary>
		/// 	The to string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Argument 11 is the line break and argument 12 the runtime type name, which comes
			// first. Null values are printed as empty text, and byte arrays print only their type
			// name, not their contents.
			return 	string.Format(CultureInfo.InvariantCulture, @"{12}{11}- InsId: {0}{11}- PngInsId: {1}{11}- PngId: {2}{11}- ProId: {3}{11}- VersionId: {4}{11}- InsDate: {5}{11}- InsOrigin: {6}{11}- PngInsIdMonoInst: {7}{11}- InsIdParent: {8}{11}- InsState: {9}{11}- InsStateLog: {10}{11}",InsId, PngInsId, PngId, ProId, VersionId, InsDate, ((InsOrigin == null) ? string.Empty : InsOrigin.ToString()), (!PngInsIdMonoInst.HasValue) ? string.Empty : PngInsIdMonoInst.Value.ToString(), (!InsIdParent.HasValue) ? string.Empty : InsIdParent.Value.ToString(), (!InsState.HasValue) ? string.Empty : InsState.Value.ToString(), ((InsStateLog == null) ? string.Empty : InsStateLog.ToString()), System.Environment.NewLine, this.GetType()); 	
		}
		#endregion

		#region Serialization Event Handlers

		/// <summary>
		/// Called by the deserialization constructor.
		/// </summary>
		[OnDeserializing()]
		private void Initialize_BeforeDeserializing(StreamingContext context)
		{
			// The flag stays set until OnDeserialized, so setters called by the serializer do not
			// mark the entity as Changed.
			_deserializing = true;
			// The serializer does not run the constructor, so entityData has to be created here
			// before any member is assigned.
			entityData = new BprInstancesEntityData();
			backupData = null;
			AddValidationRules();
		}

		/// <summary>
		/// Called by the deserialization constructor.
		/// </summary>
		[OnDeserialized()]
		private void Initialize_Deserialized(StreamingContext context)
		{
			_deserializing = false;
		}

		#endregion

		#region implementation of ObjectChanged events		
		/// <summary>
		/// Occurs when a column value is changing for the BprInstances object.
		/// </summary>
		[field:NonSerialized]
		public event BprInstancesEventHandler ColumnChanging;

		/// <summary>
		/// Occurs when a column value has changed for the BprInstances object.
		/// </summary>
		[field:NonSerialized]
		public event BprInstancesEventHandler ColumnChanged;		
		
		/// <summary>
		/// This method raises the ColumnChanging event.
		/// </summary>
		public void OnColumnChanging(BprInstancesColumn column)
		{
			OnColumnChanging(column, null);
		}
		
		/// <summary>
		/// This method raises the ColumnChanged event.
		/// </summary>
		public void OnColumnChanged(BprInstancesColumn column)
		{
			OnColumnChanged(column, null);
		}

		/// <summary>
		/// This method raises the ColumnChanging event.
		/// </summary>
		/// <param name="column">The column being changed</param>		
		public void OnColumnChanging(BprInstancesColumn column, object value)
		{
			// When change tracking is turned off in the EntityManager, a tracked entity that is
			// not newly Added leaves the tracker as soon as a column starts to change.
			if (IsEntityTracked && this.EntityState != EntityState.Added && !EntityManager.TrackChangedEntities)
			{
				EntityManager.StopTracking(entityTrackingKey);
			}
			
			if (!this.SuppressEntityEvents)
			{
				BprInstancesEventHandler handler = ColumnChanging;
				if ( handler != null )
					handler(this, new BprInstancesEventArgs(column, value));
			}
		}
		/// <summary>
		/// This method raises the ColumnChanged event.
		/// </summary>
		/// <param name="column">The column that changed</param>				
		public void OnColumnChanged(BprInstancesColumn column, object value)
		{
			if (!this.SuppressEntityEvents)
			{
				BprInstancesEventHandler handler = ColumnChanged;
				if ( handler != null )
					handler(this, new BprInstancesEventArgs( column, value ));

				// The parent collection is told about the change only when entity events are not
				// suppressed.
				OnEntityChanged();
			}
		}
		#endregion
		#region BprInstancesEntityData class
		/// <summary>
		/// 	Entity Data; a typed DataRow of BprInstances
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Serializable]
		protected internal class BprInstancesEntityData : ICloneable
		{
			/// <summary>Holds
			/// 	the state of the current EntityData object.
			/// </summary>
			EntityState currentEntityState = EntityState.Added;
			#region Constructors			

			/// <summary>
			/// 	Initializes a new instance of the <see cref="BprInstancesEntityData"/> class.
			/// </summary>
			public BprInstancesEntityData()
			{
			}
			#endregion Constructors

			#region IClonable Members

			/// <summary>
			/// 	Returns a copy of this instance.
			/// </summary>
			/// <returns>A copy of the current instance</returns>
			public object Clone()
			{
				BprInstancesEntityData newObj = new BprInstancesEntityData();
				newObj.InsId = this.InsId;
				newObj.PngInsId = this.PngInsId;
				newObj.PngId = this.PngId;
				newObj.ProId = this.ProId;
				newObj.VersionId = this.VersionId;
				newObj.InsDate = this.InsDate;
				newObj.InsOrigin = this.InsOrigin;
				newObj.PngInsIdMonoInst = this.PngInsIdMonoInst;
				newObj.InsIdParent = this.InsIdParent;
				newObj.InsState = this.InsState;
				newObj.InsStateLog = this.InsStateLog;
				// The state is copied with the values, so restoring a backup or original snapshot
				// restores the EntityState it had at that moment as well.
				newObj.EntityState = this.EntityState;
				return newObj;
			}
			#endregion Clone

			#region State functions
			/// <summary>
			/// 	Gets or sets the state of the current <see cref="BprInstancesEntityData"/> object.
			/// </summary>
			/// <value>The state of the current <see cref="BprInstancesEntityData"/> object.</value>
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

			#region Private Members
			
			/// <summary>Holds BprInstances.InsId</summary>
			public int InsId = 0;

			/// <summary>Holds BprInstances.PngInsId</summary>
			public int PngInsId = 0;

			/// <summary>Holds BprInstances.PngId</summary>
			public int PngId = 0;

			/// <summary>Holds BprInstances.ProId</summary>
			public int ProId = 0;

			/// <summary>Holds BprInstances.VersionId</summary>
			public int VersionId = 0;

			/// <summary>Holds BprInstances.InsDate</summary>
			public DateTime InsDate = DateTime.MinValue;

			/// <summary>Holds BprInstances.InsOrigin</summary>
			public Byte[] InsOrigin = null;

			/// <summary>Holds BprInstances.PngInsIdMonoInst</summary>
			public int? PngInsIdMonoInst = null;

			/// <summary>Holds BprInstances.InsIdParent</summary>
			public int? InsIdParent = null;

			/// <summary>Holds BprInstances.InsState</summary>
			public int? InsState = null;

			/// <summary>Holds BprInstances.InsStateLog</summary>
			public Byte[] InsStateLog = null;
			#endregion
		} // End of Entity Data
		#endregion

		private System.ComponentModel.ISite _site;
		private BprInstancesKey _entityId;
		private bool _deserializing = false;
		
		private BprInstancesEntityData entityData;
		private BprInstancesEntityData _originalData;
		private BprInstancesEntityData backupData;
		private string entityTrackingKey;
	}

	#region BprInstancesEventHandler

	/// <summary>
	/// Represents the method that handles the <see cref="BprInstancesColumn"/> events.
	/// </summary>
	public delegate void BprInstancesEventHandler(object sender, BprInstancesEventArgs e);
	#endregion BprInstancesEventHandler

	#region BprInstancesEventArgs

	/// <summary>
	/// Provides data for the <see cref="BprInstances"/> events.
	/// </summary>
	public class BprInstancesEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstancesEventArgs"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		public BprInstancesEventArgs(BprInstancesColumn column)
		{
			this.column = column;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstancesEventArgs"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="value">The value.</param>
		public BprInstancesEventArgs(BprInstancesColumn column, object value)
		{
			this.column = column;
			this.value = value;
		}

		/// <summary>
		/// The column affected by the event.
		/// </summary>
		public BprInstancesColumn Column
		{
			get { return column; }
		}

		/// <summary>
		/// The new value of the <see cref="BprInstancesEventArgs.Column"/>.
		/// </summary>
		public object Value
		{
			get { return value; }
		}

		#region Private Members
		private BprInstancesColumn column;
		private object value;
		#endregion
	}
	#endregion BprInstancesEventArgs

	#region BprInstancesComparer
	/// <summary>
	/// Compares two instances of BprInstances. 
	/// </summary>
	public class BprInstancesComparer : System.Collections.Generic.IComparer<BprInstances>
	{
		/// <summary>
		/// 	Initializes a new instance of the <see cref="BprInstancesComparer"/> class.
		/// </summary>
		public BprInstancesComparer()
		{
			this.whichComparison = BprInstancesColumn.InsId;
		}

		/// <summary>
		///	Initializes a new instance of the <see cref="BprInstancesComparer"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		public BprInstancesComparer(BprInstancesColumn column)
		{
			this.whichComparison = column;
		}

		/// <summary>
		/// 	Determines whether the specified objects are equal.
		/// </summary>
		/// <param name="a">The first object to compare.</param>
		/// <param name="b">The second object to compare.</param>
		/// <returns>
		/// 	<c>true</c> if the specified objects are equal; otherwise, <c>false</c>.
		/// </returns>
    	public bool Equals(BprInstances a, BprInstances b)
        {
            // Equality here means only that the selected column compares equal, while GetHashCode
            // uses every column, so the two do not always agree.
            return this.Compare(a, b) == 0;
        }
    
        /// <summary>
		///  Serves as a hash function for a particular type. 
		/// </summary>
		/// <param name="entity">The BprInstances for which a hash code is to be returned.</param>
		/// <returns>A hashcode for the current BprInstances.</returns>
		public int GetHashCode(BprInstances entity)
		{
			 return entity.GetHashCode();
		}	
		
		
		/// <summary>
		/// Compares two BprInstances entities.
		/// </summary>
		/// <param name="a">First BprInstances to compare.</param>
		/// <param name="b">Second BprInstances to compare.</param>
		/// <returns>  0	if they are equal. </returns>
		/// <returns>  1	if a &gt; b. </returns>
		/// <returns> -1	if a &lt; b. </returns>
		public int Compare(BprInstances a, BprInstances b)
		{
			// A new property comparer is created for every call and compares by the name of the
			// chosen column. With the default constructor this is the first value of the enum.
			EntityPropertyComparer comparer = new EntityPropertyComparer(WhichComparison.ToString());
			return comparer.Compare(a, b);
		}		

		/// <summary>
		/// Gets or sets the column for comparing.
		/// </summary>
		/// <value>The column enum value.</value>
		public BprInstancesColumn WhichComparison
		{
			set { this.whichComparison = value; }
			get { return this.whichComparison; }	
		}
		
		#region Private Members
		private BprInstancesColumn whichComparison;
		#endregion
	}
	#endregion BprInstancesComparer
}
