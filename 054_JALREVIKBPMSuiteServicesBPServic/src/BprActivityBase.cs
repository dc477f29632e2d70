using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	#region BprActivityBase

	/// <summary>
	/// This is an base class that encapsulates the transactional entity <see cref="BprActivity"/> in the database.
	/// </summary>
	[Serializable]
	[DataContract]
	[DataObject]
	[CLSCompliant(true)]
	public abstract class BprActivityBase: EntityBase, IBprActivity, IEntityId<BprActivityKey>, IEntity, ICloneable, IEditableObject, IComponent, IDisposable, INotifyPropertyChanged
	{
		#region Variable Declarations
		/// <summary>
		/// Holds the live column values and the EntityState; edits, rollback and copies all swap or
		/// clone this one object.
		/// </summary>
		private BprActivityEntityData entityData;
		/// <summary>
		/// Snapshot taken by AcceptChanges; CancelChanges, IsPropertyChanged and HasDataChanged
		/// compare against it or restore from it.
		/// </summary>
		private BprActivityEntityData _originalData = null;
		/// <summary>
		/// Non-null only between BeginEdit and EndEdit or CancelEdit.
		/// </summary>
		private BprActivityEntityData backupData = null;
				
		/// <summary>
		/// Built lazily from the key columns the first time EntityTrackingKey is read, and then
		/// kept.
		/// </summary>
		private string entityTrackingKey;
		
		/// <summary>
		/// Marked NonSerialized, so a deserialized entity has no parent collection until
		/// ParentCollection is set again.
		/// </summary>
		[NonSerialized]
		private TList<BprActivity> parentCollection;
		/// <summary>
		/// True while an IEditableObject edit is open; list change notices are held back during
		/// that time.
		/// </summary>
		private bool inTxn = false;
				
		private System.ComponentModel.ISite _site = null;

		/// <summary>
		/// Set while a serializer fills the fields, so restored values do not flip EntityState to
		/// Changed.
		/// </summary>
		private bool _deserializing;
		#endregion
		
		// Static factory methods
		#region CreateBprActivity
		
		/// <summary>
		/// Creates a new <see cref="BprActivity"/> instance.
		/// </summary>
		/// <param name="pngId">Primary Key:   </param>
		/// <param name="proId">Primary Key:   </param>
		/// <param name="actId">Primary Key:   </param>
		/// <param name="versionId">Primary Key:   </param>
		/// <param name="actDescription"></param>
		/// <param name="actDefinition"></param>
		/// <param name="netId"></param>
		/// <param name="endType"></param>
		/// <returns>A new <see cref="BprActivity"/> instance.</returns>		
		public static BprActivity CreateBprActivity
		(					int pngId	, 					int proId	, 					int actId	, 					int versionId	, 			string actDescription	, 			byte[] actDefinition	, 						int? netId	, 						int? endType				)
		{
			// All values go through the property setters, so change events fire and the key object
			// is kept in step.
			BprActivity newBprActivity = new BprActivity();
			newBprActivity.PngId = pngId;			newBprActivity.ProId = proId;			newBprActivity.ActId = actId;			newBprActivity.VersionId = versionId;			newBprActivity.ActDescription = actDescription;			newBprActivity.ActDefinition = actDefinition;			newBprActivity.NetId = netId;			newBprActivity.EndType = endType;						
			return newBprActivity;
		}
		
		#endregion
		
		#region Constructors/Destructors

		#region BprActivityBase (Default Constructor)

		/// <summary>
		/// Initializes a new instance of the <see cref="BprActivityBase"/> class. 
		/// </summary>
		public BprActivityBase()
		{
			// The data object starts in EntityState.Added, so the setters called after
			// construction leave the state as Added.
			entityData = new BprActivityEntityData();
			backupData = null;
		}
		#endregion

		#region BprActivityBase (Initial Constructor)
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprActivityBase"/> class.
		/// Use this constructor to create a new instance of the <c>BprActivity</c> object
		/// that will support lazy-loading of key and required values.
		/// </summary>
		/// <param name="pngId">Primary Key:    </param>
		/// <param name="proId">Primary Key:    </param>
		/// <param name="actId">Primary Key:    </param>
		/// <param name="versionId">Primary Key:    </param>
		/// <param name="actDescription"></param>
		/// <param name="actDefinition"></param>
		/// <param name="netId"></param>
		/// <param name="endType"></param>
		public BprActivityBase(int pngId, int proId, int actId, int versionId, string actDescription, byte[] actDefinition, int? netId, int? endType)
		{
			this.entityData = new BprActivityEntityData();
			this.backupData = null;

			// Each setter runs the full change logic, but the entity is still Added at this point,
			// so its state is not moved to Changed.
			this.PngId = pngId;
			this.ProId = proId;
			this.ActId = actId;
			this.VersionId = versionId;
			this.ActDescription = actDescription;
			this.ActDefinition = actDefinition;
			this.NetId = netId;
			this.EndType = endType;
		}
		#endregion
		
		#endregion
		
		// Properties
		#region Properties
		
		#region PngId
		
		/// <summary>
		/// Represents the value of the <c>PngId</c> property
		///  in the <c>BprActivity</c> entity.	
		/// Maps to the PngId database column.
		/// </summary>
		/// <value>
		///  </value>
		[DataMember]
		[global::System.ComponentModel.Description("")]
		[global::System.ComponentModel.Bindable(true)]
		[global::System.ComponentModel.DataObjectField(true, false, false)]
		public virtual int PngId
		{
			get	{ return entityData.PngId; }
			
			set
			{
				// Returning on an equal value is what stops the loop with BprActivityKey, whose
				// setter writes this property back.
				if (entityData.PngId == value)
					return;

				OnColumnChanging(BprActivityColumn.PngId, entityData.PngId);
				// entityData must be updated before EntityId is touched. The key's setter writes
				// the value back here, and only the equality check above ends that cycle.
				entityData.PngId = value;
				
				// Keeps the cached key object in step with the column, so lookups by EntityId see
				// the new value.
				EntityId.PngId = value;

				// Only Unchanged moves to Changed. Added and Deleted stay as they are, so a new
				// row is still inserted rather than updated.
				if (!_deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				
				OnColumnChanged(BprActivityColumn.PngId, entityData.PngId);
				OnPropertyChanged("PngId");
			}
		}
		#endregion

		#region OriginalPngId
				
		/// <summary>
		/// Represents the original value of the <c>PngId</c> property
		/// in the <c>BprActivity</c> entity.
		/// </summary>
		/// <remarks>This value is valid only when the <c>EntityState</c> property is set to the value of <c>Changed</c>.</remarks>
		/// <value>The original <c>PngId</c> property of the <see cref="BprActivity"/>, which is a value of type <c>System.Int32</c>.</value>
		/// <seealso cref="PngId"/>
		[Browsable(false)]
		[DataMember]
		public virtual int OriginalPngId
		{
			// Set by callers such as Copy. Nothing in the setters above writes it.
			get	{ return entityData.OriginalPngId; }			
			
			set	{ entityData.OriginalPngId = value; }
		}
		#endregion

		#region ProId
		
		/// <summary>
		/// Represents the value of the <c>ProId</c> property
		///  in the <c>BprActivity</c> entity.	
		/// Maps to the ProId database column.
		/// </summary>
		/// <value>
		///  </value>
		[DataMember]
		[global::System.ComponentModel.Description("")]
		[global::System.ComponentModel.Bindable(true)]
		[global::System.ComponentModel.DataObjectField(true, false, false)]
		public virtual int ProId
		{
			get	{ return entityData.ProId; }
			
			set
			{
				if (entityData.ProId == value)
					return;

				OnColumnChanging(BprActivityColumn.ProId, entityData.ProId);
				entityData.ProId = value;
				
				EntityId.ProId = value;

				if (!_deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				
				OnColumnChanged(BprActivityColumn.ProId, entityData.ProId);
				OnPropertyChanged("ProId");
			}
		}
		#endregion

		#region OriginalProId
				
		/// <summary>
		/// Represents the original value of the <c>ProId</c> property
		/// in the <c>BprActivity</c> entity.
		/// </summary>
		/// <remarks>This value is valid only when the <c>EntityState</c> property is set to the value of <c>Changed</c>.</remarks>
		/// <value>The original <c>ProId</c> property of the <see cref="BprActivity"/>, which is a value of type <c>System.Int32</c>.</value>
		/// <seealso cref="ProId"/>
		[Browsable(false)]
		[DataMember]
		public virtual int OriginalProId
		{
			get	{ return entityData.OriginalProId; }			
			
			set	{ entityData.OriginalProId = value; }
		}
		#endregion

		#region ActId
		
		/// <summary>
		/// Represents the value of the <c>ActId</c> property
		///  in the <c>BprActivity</c> entity.	
		/// Maps to the ActId database column.
		/// </summary>
		/// <value>
		///  </value>
		[DataMember]
		[global::System.ComponentModel.Description("")]
		[global::System.ComponentModel.Bindable(true)]
		[global::System.ComponentModel.DataObjectField(true, false, false)]
		public virtual int ActId
		{
			get	{ return entityData.ActId; }
			
			set
			{
				if (entityData.ActId == value)
					return;

				OnColumnChanging(BprActivityColumn.ActId, entityData.ActId);
				entityData.ActId = value;
				
				EntityId.ActId = value;

				if (!_deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				
				OnColumnChanged(BprActivityColumn.ActId, entityData.ActId);
				OnPropertyChanged("ActId");
			}
		}
		#endregion

		#region OriginalActId
				
		/// <summary>
		/// Represents the original value of the <c>ActId</c> property
		/// in the <c>BprActivity</c> entity.
		/// </summary>
		/// <remarks>This value is valid only when the <c>EntityState</c> property is set to the value of <c>Changed</c>.</remarks>
		/// <value>The original <c>ActId</c> property of the <see cref="BprActivity"/>, which is a value of type <c>System.Int32</c>.</value>
		/// <seealso cref="ActId"/>
		[Browsable(false)]
		[DataMember]
		public virtual int OriginalActId
		{
			get	{ return entityData.OriginalActId; }			
			
			set	{ entityData.OriginalActId = value; }
		}
		#endregion

		#region VersionId
		
		/// <summary>
		/// Represents the value of the <c>VersionId</c> property
		///  in the <c>BprActivity</c> entity.	
		/// Maps to the VersionId database column.
		/// </summary>
		/// <value>
		///  </value>
		[DataMember]
		[global::System.ComponentModel.Description("")]
		[global::System.ComponentModel.Bindable(true)]
		[global::System.ComponentModel.DataObjectField(true, false, false)]
		public virtual int VersionId
		{
			get	{ return entityData.VersionId; }
			
			set
			{
				if (entityData.VersionId == value)
					return;

				OnColumnChanging(BprActivityColumn.VersionId, entityData.VersionId);
				entityData.VersionId = value;
				
				EntityId.VersionId = value;

				if (!_deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				
				OnColumnChanged(BprActivityColumn.VersionId, entityData.VersionId);
				OnPropertyChanged("VersionId");
			}
		}
		#endregion

		#region OriginalVersionId
				
		/// <summary>
		/// Represents the original value of the <c>VersionId</c> property
		/// in the <c>BprActivity</c> entity.
		/// </summary>
		/// <remarks>This value is valid only when the <c>EntityState</c> property is set to the value of <c>Changed</c>.</remarks>
		/// <value>The original <c>VersionId</c> property of the <see cref="BprActivity"/>, which is a value of type <c>System.Int32</c>.</value>
		/// <seealso cref="VersionId"/>
		[Browsable(false)]
		[DataMember]
		public virtual int OriginalVersionId
		{
			get	{ return entityData.OriginalVersionId; }			
			
			set	{ entityData.OriginalVersionId = value; }
		}
		#endregion

		#region ActDescription
		
		/// <summary>
		/// Represents the value of the <c>ActDescription</c> property
		///  in the <c>BprActivity</c> entity.	
		/// Maps to the ActDescription database column.
		/// </summary>
		/// <value>
		///  The maximum length allowed is <c>250</c> characters.</value>
		[DataMember]
		[global::System.ComponentModel.Description("")]
		[global::System.ComponentModel.Bindable(true)]
		[global::System.ComponentModel.DataObjectField(false, false, false, 250)]
		public virtual string ActDescription
		{
			get	{ return entityData.ActDescription; }
			
			set
			{
				if (entityData.ActDescription == value)
					return;

				OnColumnChanging(BprActivityColumn.ActDescription, entityData.ActDescription);
				entityData.ActDescription = value;
				

				if (!_deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				
				OnColumnChanged(BprActivityColumn.ActDescription, entityData.ActDescription);
				OnPropertyChanged("ActDescription");
			}
		}
		#endregion

		#region ActDefinition
		
		/// <summary>
		/// Represents the value of the <c>ActDefinition</c> property
		///  in the <c>BprActivity</c> entity.	
		/// Maps to the ActDefinition database column.
		/// </summary>
		/// <value>
		///  </value>
		[DataMember]
		[global::System.ComponentModel.Description("")]
		[global::System.ComponentModel.Bindable(true)]
		[global::System.ComponentModel.DataObjectField(false, false, false)]
		public virtual byte[] ActDefinition
		{
			get	{ return entityData.ActDefinition; }
			
			set
			{
				// This is a reference comparison. A different array holding the same bytes still
				// counts as a change and raises the events.
				if (entityData.ActDefinition == value)
					return;

				OnColumnChanging(BprActivityColumn.ActDefinition, entityData.ActDefinition);
				entityData.ActDefinition = value;
				

				if (!_deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				
				OnColumnChanged(BprActivityColumn.ActDefinition, entityData.ActDefinition);
				OnPropertyChanged("ActDefinition");
			}
		}
		#endregion

		#region NetId
		
		/// <summary>
		/// Represents the value of the <c>NetId</c> property
		///  in the <c>BprActivity</c> entity.	
		/// Maps to the NetId database column.
		/// </summary>
		/// <value>
		///  </value>
		[DataMember]
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		[global::System.ComponentModel.Description("")]
		[global::System.ComponentModel.Bindable(true)]
		[global::System.ComponentModel.DataObjectField(false, false, true)]
		public virtual int? NetId
		{
			get	{ return entityData.NetId; }
			
			set
			{
				// Lifted comparison on nullable ints: null equals null, and null never equals a
				// value.
				if (entityData.NetId == value) 
					return;

				OnColumnChanging(BprActivityColumn.NetId, entityData.NetId);
				entityData.NetId = value;
				

				if (!_deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				
				OnColumnChanged(BprActivityColumn.NetId, entityData.NetId);
				OnPropertyChanged("NetId");
			}
		}
		#endregion

		#region EndType
		
		/// <summary>
		/// Represents the value of the <c>EndType</c> property
		///  in the <c>BprActivity</c> entity.	
		/// Maps to the EndType database column.
		/// </summary>
		/// <value>
		///  </value>
		[DataMember]
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		[global::System.ComponentModel.Description("")]
		[global::System.ComponentModel.Bindable(true)]
		[global::System.ComponentModel.DataObjectField(false, false, true)]
		public virtual int? EndType
		{
			get	{ return entityData.EndType; }
			
			set
			{
				if (entityData.EndType == value) 
					return;

				OnColumnChanging(BprActivityColumn.EndType, entityData.EndType);
				entityData.EndType = value;
				

				if (!_deserializing && this.EntityState == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Changed;
				}
				
				OnColumnChanged(BprActivityColumn.EndType, entityData.EndType);
				OnPropertyChanged("EndType");
			}
		}
		#endregion

		#endregion

		// Methods
		#region AddValidationRules
		/// <summary>
		/// Adds the validation rules for this object.
		/// </summary>
		protected override void AddValidationRules()
		{
			// ActDescription must be non-null and at most 250 characters, and ActDefinition must
			// be non-null. The 250 limit matches the DataObjectField length.
			ValidationRules.AddRule(Validation.CommonRules.NotNull, new Validation.ValidationRuleArgs( BprActivityColumn.ActDescription.ToString(), "Act Description"));			ValidationRules.AddRule(Validation.CommonRules.StringMaxLength, new Validation.CommonRules.MaxLengthRuleArgs(BprActivityColumn.ActDescription.ToString(), "Act Description", 250));			ValidationRules.AddRule(Validation.CommonRules.NotNull, new Validation.ValidationRuleArgs( BprActivityColumn.ActDefinition.ToString(), "Act Definition"));					
		}
		#endregion
		
		#region Properties

		#region TableName
		/// <summary>
		/// Gets the name of the database table to which this entity maps.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public override string TableName
		{
			get { return "BprActivity"; }
		}
		#endregion
		
		#region TableColumns
		/// <summary>
		/// Gets a string array containing names of all of database columns from the
		/// database table that this entity maps to.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public override string[] TableColumns
		{
			get {
					// Order and spelling follow the BprActivityColumn enum and the database column
					// names.
					return new string[] {
					"PngId", 
					"ProId", 
					"ActId", 
					"VersionId", 
					"ActDescription", 
					"ActDefinition", 
					"NetId", 
					"EndType"				};
			}
		}
		#endregion
		#endregion

		#region Delegate Event Handlers
		/// <summary>Represents the method that will handle the CancelAddNew event of an <see cref="BprActivity"/> object.</summary>
		public delegate void CancelAddNewEventHandler(object sender, EventArgs e);
		/// <summary>Occurs when a transacted object is canceled and is removed from the collection.</summary>
		
		[field:NonSerialized]
		public event CancelAddNewEventHandler CancelAddNew;
		
		/// <summary>
		/// This method will raise the CancelAddNewEvent event.
		/// </summary>
		public void OnCancelAddNew()
		{
			// Listeners are skipped entirely while SuppressEntityEvents is set.
			if (!SuppressEntityEvents)
			{
				CancelAddNewEventHandler handler = CancelAddNew;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}
		#endregion
		
		#region IEditableObject Members
		void IEditableObject.BeginEdit()
		{
			// A nested BeginEdit keeps the first backup, as binding lists may call it repeatedly.
			if (!this.inTxn) 
			{
				// Backs up a clone of the data rather than the live object, so later setter writes
				// do not reach the backup. ActDefinition is shared by reference, but the setters
				// replace the array and never modify it in place.
				this.backupData = entityData.Clone() as BprActivityEntityData;

				this.inTxn = true;
			}
		}

		void IEditableObject.CancelEdit()
		{
			if (this.inTxn)
			{
				// Swaps the backup back in, including its EntityState, so the state also returns
				// to its pre-edit value.
				this.entityData = this.backupData;
                this.backupData = null;

				this.inTxn = false;

				// A row that was added through binding and then cancelled is taken out of its
				// owning list.
				if (bindingIsNew && parentCollection != null)
				{
				    parentCollection.Remove((BprActivity)this);
				}
			}
		}
		
		void IEditableObject.EndEdit()
		{
			if (this.inTxn)
			{
			    this.backupData = null;
			    
				// Without any dirty change, the state is left alone apart from clearing the edit
				// flags.
				if (this.IsDirty)
				{
					if (bindingIsNew)
					{
						// A row that was new through binding becomes Added only once the edit is
						// committed.
						this.EntityState = EntityState.Added;
					    bindingIsNew = false;
					}
					else if( this.EntityState == EntityState.Unchanged )
						this.EntityState = EntityState.Changed;
				}
				
				// Cleared on every commit, so a later cancel no longer removes the row from its
				// list.
				bindingIsNew = false;
				this.inTxn = false;
			}
		}
		#endregion
				
		#region ParentCollection
		// Parent Collection Property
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
				// Any value other than a TList<BprActivity> (including null) clears the parent
				// link.
				this.parentCollection = value as TList<BprActivity>;
			}
		}
		
		private void OnEntityChanged()
		{
			// Notices are held back during an open edit, so the list does not react to a change
			// that may still be cancelled.
			if (!SuppressEntityEvents && !inTxn && this.parentCollection != null)
			{
				this.parentCollection.EntityChanged(this as BprActivity);
			}
		}
		#endregion
		
		#region Copy Methods
		/// <summary>
		/// Creates a new <see cref="BprActivity"/> object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="BprActivity"/> object that is a copy of this instance.</returns>	
		public virtual BprActivity Copy()
		{
			// shallow copy entity - we exclude collection members because they are not usually desired
			BprActivity copy = new BprActivity();
			// Events are suppressed so that filling the copy neither raises events nor notifies
			// any list.
			copy.SuppressEntityEvents = true;
			
			// Original values are copied as well, so the copy reports the same original key as the
			// source.
			copy.PngId = this.PngId;			copy.OriginalPngId = this.OriginalPngId;
			copy.ProId = this.ProId;			copy.OriginalProId = this.OriginalProId;
			copy.ActId = this.ActId;			copy.OriginalActId = this.OriginalActId;
			copy.VersionId = this.VersionId;			copy.OriginalVersionId = this.OriginalVersionId;
			copy.ActDescription = this.ActDescription;
			// The copy shares the same byte array as the source.
			copy.ActDefinition = this.ActDefinition;
			copy.NetId = this.NetId;
			copy.EndType = this.EndType;
			
			// Assigned after all the setters, so the copy ends with the source's state and not
			// with whatever the setters left.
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
			return Copy();
		}
		
		#region ICloneable Utilities
		/// <summary>
		/// Returns null for null and throws NotSupportedException for any object that does not
		/// implement ICloneable.
		/// </summary>
		public static object MakeCopyOf(object x)
		{
			if (x == null)
				return null;

			if (x is ICloneable)
				return ((ICloneable)x).Clone();
			else
				throw new NotSupportedException("Object Does Not Implement the ICloneable Interface.");
		}
		#endregion
		#endregion
		
		#region ICopyable<BprActivity> Members

		/// <summary>
		/// Creates a deep copy of the current entity.
		/// </summary>
		/// <returns>A new <see cref="BprActivity"/> object.</returns>
		public virtual BprActivity DeepCopy()
		{
			return EntityHelper.Clone<BprActivity>(this as BprActivity);
		}
		
		#endregion

		#region EntityBase Members
		/// <summary>
		/// Cancels any changes made.
		/// </summary>
		public override void CancelChanges()
		{
			((IEditableObject)this).CancelEdit();
			
			if ( this._originalData != null )
			{
				// Restores from a clone, so the stored snapshot stays intact for a later cancel.
				entityData = _originalData.Clone() as BprActivityEntityData;
			}
		}
		
		/// <summary>Accepts the changes made to this object.</summary>
		public override void AcceptChanges()
		{
			// The snapshot is taken after the base call, so it records the state that
			// AcceptChanges leaves behind.
			base.AcceptChanges();
			
			this._originalData = null;
			this._originalData = this.entityData.Clone() as BprActivityEntityData;
		}
		
		/// <summary>
		/// Determines whether specified column value has changed.
		/// </summary>
		/// <param name="column">The column to check.</param>
		/// <returns>
		/// 	<c>true</c> if the specified column has changed; otherwise, <c>false</c>.
		/// </returns>
		public bool IsPropertyChanged(BprActivityColumn column)
		{
			// Needs the snapshot from AcceptChanges. Any column value not listed here reports no
			// change.
			switch (column)
			{
				case BprActivityColumn.PngId:
					return !(entityData.PngId == _originalData.PngId);
				case BprActivityColumn.ProId:
					return !(entityData.ProId == _originalData.ProId);
				case BprActivityColumn.ActId:
					return !(entityData.ActId == _originalData.ActId);
				case BprActivityColumn.VersionId:
					return !(entityData.VersionId == _originalData.VersionId);
				case BprActivityColumn.ActDescription:
					return !(entityData.ActDescription == _originalData.ActDescription);
				case BprActivityColumn.ActDefinition:
					// Reference comparison of the arrays, as in the ActDefinition setter.
					return !(entityData.ActDefinition == _originalData.ActDefinition);
				case BprActivityColumn.NetId:
					return !(entityData.NetId == _originalData.NetId);
				case BprActivityColumn.EndType:
					return !(entityData.EndType == _originalData.EndType);
				default:
					return false;
			}
		}

				
		/// <summary>
		/// Determines whether this instance has data changed.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance has data changed; otherwise, <c>false</c>.
		/// </returns>
		public bool HasDataChanged()
		{
			return (
				!(entityData.PngId == _originalData.PngId)
				 || !(entityData.ProId == _originalData.ProId)
				 || !(entityData.ActId == _originalData.ActId)
				 || !(entityData.VersionId == _originalData.VersionId)
				 || !(entityData.ActDescription == _originalData.ActDescription)
				 || !(entityData.ActDefinition == _originalData.ActDefinition)
				 || !(entityData.NetId == _originalData.NetId)
				 || !(entityData.EndType == _originalData.EndType)
				);
		}
		#endregion
		
		#region IComparable and Equality

		/// <summary>
		/// Compares to.
		/// </summary>
		/// <param name="Object1">The object1.</param>
		/// <returns>A bool value.</returns>
		public override bool Equals(Object Object1)
		{
			if (Object1 is BprActivityBase)
			{
				return Equals(this, (BprActivityBase)Object1);
			}
			return false;
		}
		
		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns>An int hashcode.</returns>
		public override int GetHashCode()
		{
			// Combines every column. Null nullable values hash as the empty string, so null and a
			// value whose text is empty hash alike.
			return 0
				 ^ this.PngId.GetHashCode()				 
				 ^ this.ProId.GetHashCode()				 
				 ^ this.ActId.GetHashCode()				 
				 ^ this.VersionId.GetHashCode()				 
				 ^ ((this.ActDescription == null) ? string.Empty : this.ActDescription).GetHashCode()				 
				 ^ ((this.ActDefinition == null) ? 0 : this.ActDefinition.GetHashCode())				 
				 ^ ((NetId == null) ? string.Empty : NetId.ToString()).GetHashCode()
				 ^ ((EndType == null) ? string.Empty : EndType.ToString()).GetHashCode()
				 ;
		}
		
		/// <summary>
		/// Compares to.
		/// </summary>
		/// <param name="toObject">An entity to compare.</param>
		public virtual bool Equals(BprActivityBase toObject)
		{
			// A null argument gives false here, whereas the static overload returns true when both
			// are null.
			if (toObject == null) return false;
			return Equals(this, toObject);
		}
		/// <summary>
		/// Checks if 2 entities are equal on the basis of property values.
		/// Do not use this method for equality checks by primary key. To check based on primary key, override the = and != operators.
		/// </summary>
		/// <param name="Object1">The first instance of BprActivityBase to compare. Can be null.</param>
		/// <param name="Object2">The second instance of BprActivityBase to compare. Can be null.</param>
		/// <returns>
		/// 	<c>true</c> if the values in the properties of the two instances are equal; otherwise, <c>false</c>.
		/// </returns>			
		public static bool Equals(BprActivityBase Object1, BprActivityBase Object2)
		{
			// shortcut if both are null or if both are same instance
			if (Object1 == null && Object2 == null)
				return true;
			
			// if one is null, but not both, return false.
			if (((Object1 == null) && (Object2 != null)) || ((Object1 != null) && (Object2 == null)))
				return false;
			
			// Compares every column, not just the key. Two entities with the same key but
			// different descriptions are not equal.
			bool equal = true;
			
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
			
			if (Object1.ActDescription != Object2.ActDescription)
			{
				equal = false;
			}
			
			// Byte arrays are compared by reference, so equal contents held in separate arrays
			// make the entities unequal.
			if (Object1.ActDefinition != Object2.ActDefinition)
			{
				equal = false;
			}
			
			// Values are equal when both are null or both hold the same number. One null and one
			// value makes them unequal.
			if (Object1.NetId != null && Object2.NetId != null)
			{
				if (Object1.NetId != Object2.NetId)
				{
					equal = false;
				}
			}
			else if (!(Object1.NetId == null && Object2.NetId == null))
			{
				equal = false;
			}
			
			if (Object1.EndType != null && Object2.EndType != null)
			{
				if (Object1.EndType != Object2.EndType)
				{
					equal = false;
				}
			}
			else if (!(Object1.EndType == null && Object2.EndType == null))
			{
				equal = false;
			}
			
			return equal;	
		}

		#endregion
				
		#region ISite Members
		/// <summary>
		/// The <see cref="ISite"/> associated with the <see cref="T:System.ComponentModel.IComponent"/> .
		/// </summary>
		[XmlIgnore]
		[SoapIgnore]
		[Browsable(false)]
		public System.ComponentModel.ISite Site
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
		/// <see cref="IDisposable.Dispose"/>.
		/// </summary>
		[field:NonSerialized]
		public event EventHandler Disposed;
		
		/// <summary>
		/// <see cref="IDisposable.Dispose"/>.
		/// </summary>
		public virtual void Dispose()
		{
			// The parent link is dropped before listeners hear of disposal.
			this.parentCollection = null;
			
			// Call the virtual Dispose method that will perform/override the actual disposing.
			Dispose(true);
			
			// Remove object from Finalization queue 
			// and prevent Finalize from being called.
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Disposes this instance.
		/// </summary>
		/// <param name="disposing">If true, the object is being disposed.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Notify other objects that this instance has been disposed and is no longer usable.
				EventHandler handler = Disposed;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}
		#endregion
		#region EntityId
		
		private BprActivityKey _entityId;
		
		/// <summary>
		///  The entity instance's key
		/// </summary>
		[XmlIgnore]
		public virtual BprActivityKey EntityId
		{
			get
			{
				// Created on first use from the current column values. From then on, the setters
				// keep it in step.
				if (this._entityId == null)
					this._entityId = new BprActivityKey(this);
				
				return this._entityId;
			}
			set
			{
				// Binding the key to this entity means writes to the key's properties change this
				// entity's columns too.
				if (value != null)
					value.Entity = this;
				
				this._entityId = value;
			}
		}
		#endregion
		#region Storage for EntityState and EntityTrackingKey
			
		[Browsable(false)]
		[XmlIgnore]
		public override EntityState EntityState
		{
			// Stored inside entityData, so edit rollback and copies carry the state with the
			// values.
			get { return this.entityData.EntityState; }
			set { this.entityData.EntityState = value; }
		}
		
		[XmlIgnore]
		public override String EntityTrackingKey
		{
			get
			{
				if (this.entityTrackingKey == null)
				{
					// Example: PngId 1, ProId 2, ActId 3 and VersionId 4 give
					// "BprActivity|1|2|3|4". This value is cached, so later key changes do not
					// alter it.
					this.entityTrackingKey = new StringBuilder("BprActivity")
						.Append("|").Append( this.PngId.ToString())
						.Append("|").Append( this.ProId.ToString())
						.Append("|").Append( this.ActId.ToString())
						.Append("|").Append( this.VersionId.ToString()).ToString();
				}
				return this.entityTrackingKey;
			}
			set
			{
				// A null assignment is ignored, so the cached key cannot be cleared through this
				// setter.
				if (value != null)
					this.entityTrackingKey = value;
			}
		}
		#endregion
		
		#region ToString Method
		
		/// <summary>
		/// Returns a <see cref="T:System.String"></see> that represents the current entity.
		/// </summary>
		/// <returns>A <see cref="T:System.String"></see> that represents the current entity.</returns>
		public override string ToString()
		{
			// Index 9 is the runtime type name and 8 is the newline. Each column is written on its
			// own line, with null nullable values shown as empty.
			return System.String.Format(System.Globalization.CultureInfo.InvariantCulture, @"{9}{8}- PngId: {0}{8}- ProId: {1}{8}- ActId: {2}{8}- VersionId: {3}{8}- ActDescription: {4}{8}- ActDefinition: {5}{8}- NetId: {6}{8}- EndType: {7}{8}" , 
			   PngId , ProId , ActId , VersionId , ActDescription , ActDefinition , (NetId == null) ? string.Empty : NetId.ToString() , (EndType == null) ? string.Empty : EndType.ToString(), Environment.NewLine, this.GetType());
		}
		#endregion

		#region Deserialization Constructor

		/// <summary>
		/// Prepares this instance for (XML) deserialization.
		/// </summary>
		[OnDeserializing]
		private void Initialize_BeforeDeserializing(StreamingContext context)
		{
			// Must be set before any field is restored so that the setters do not mark the entity
			// Changed.
			_deserializing = true;
			
			// Serializers do not run constructors, so the data object and validation rules are set
			// up here instead.
			entityData = new BprActivityEntityData();
			backupData = null;
			
			AddValidationRules();
		}
		
		[OnDeserialized]
		private void Initialize_Deserialized(StreamingContext context)
		{
			_deserializing = false;
		}
		#endregion
	
		
		#region - struct BprActivityEntityData -
		/// <summary>
		/// This class will hold the data for this entity. It allows
		/// for cheap implementations of both the <c>ICloneable</c>
		/// interface as well as a transaction friendly <c>IEditableObject</c>
		/// interface.
		/// </summary>
		[Serializable]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal class BprActivityEntityData : System.ICloneable
	    {
	        public int PngId;
	        public int OriginalPngId;
	        public int ProId;
	        public int OriginalProId;
	        public int ActId;
	        public int OriginalActId;
	        public int VersionId;
	        public int OriginalVersionId;
            /// <summary>
            /// Defaults are non-null, so a new entity passes the NotNull rules until a null is
            /// assigned.
            /// </summary>
            public string ActDescription = string.Empty;
	        public byte[] ActDefinition = new byte[]{};
	        public int? NetId;
	        public int? EndType;
		     
            public object Clone()
            {
                BprActivityEntityData _tmp = new BprActivityEntityData();
			
				_tmp.PngId = this.PngId;                _tmp.OriginalPngId = this.OriginalPngId;
				_tmp.ProId = this.ProId;                _tmp.OriginalProId = this.OriginalProId;
				_tmp.ActId = this.ActId;                _tmp.OriginalActId = this.OriginalActId;
				_tmp.VersionId = this.VersionId;                _tmp.OriginalVersionId = this.OriginalVersionId;
				_tmp.ActDescription = this.ActDescription;
                // Shallow copy: the clone shares the byte array with its source.
                _tmp.ActDefinition = this.ActDefinition;
                _tmp.NetId = this.NetId;
                _tmp.EndType = this.EndType;
                _tmp.EntityState = this.EntityState;
                return _tmp;
            }
            
            [XmlIgnore]
            [Browsable(false)]
            public EntityState EntityState 
            {
            	get { return currentEntityState; }
            	set { currentEntityState = value; }
            }
            /// <summary>
            /// A fresh data object starts as Added, the state of a row not yet stored.
            /// </summary>
            private EntityState currentEntityState = EntityState.Added;
			 	 	
        }
		#endregion - struct BprActivityEntityData -


		#region Events
		/// <summary>
		/// Raises the ColumnChanging event without a value.
		/// </summary>
		/// <param name="column">The column.</param>
		public void OnColumnChanging(BprActivityColumn column)
		{
			OnColumnChanging(column, null);
		}
		/// <summary>
		/// Raises the ColumnChanged event without a value.
		/// </summary>
		/// <param name="column">The column.</param>
		public void OnColumnChanged(BprActivityColumn column)
		{
			OnColumnChanged(column, null);
		}
		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		[field:NonSerialized]
		public event BprActivityEventHandler ColumnChanging;
		/// <summary>
		/// Raises the ColumnChanging event
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="value">The value.</param>
		public void OnColumnChanging(BprActivityColumn column, object value)
		{
			// If the manager does not track changed entities, a stored entity leaves the tracking
			// cache as soon as a column starts to change. Added entities stay tracked.
			if (this.IsEntityTracked && this.EntityState != EntityState.Added && !EntityManager.TrackChangedEntities)
				EntityManager.StopTracking(this.entityTrackingKey);
		
			// The tracking check above runs even while events are suppressed. Only the listener
			// call is skipped.
			if (!SuppressEntityEvents)
			{
				BprActivityEventHandler handler = ColumnChanging;
				
				if (handler != null)
				{
					handler(this, new BprActivityEventArgs(column, value));
				}
			}
		}
		
		/// <summary>
		/// Occurs when a property value is changed.
		/// </summary>
		[field:NonSerialized]
		public event BprActivityEventHandler ColumnChanged;
		
		/// <summary>
		/// Raises the ColumnChanged event
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="value">The value.</param>
		public void OnColumnChanged(BprActivityColumn column, object value)
		{
			
			if (!SuppressEntityEvents)
			{
				BprActivityEventHandler handler = ColumnChanged;
				if( handler != null )
				{
					handler(this, new BprActivityEventArgs(column, value));
				}

				// The owning list is told about the change only after the ColumnChanged listeners
				// have run.
				OnEntityChanged();
			}
		}		
		#endregion

	}
	#endregion

} // end namespace
