using System;
using System.Text;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Data;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	#region JalrevikCqFailedsBase
	/// <summary>
	/// This class represents the base class of a <see cref="JalrevikCqFaileds"/> object.
	/// </summary>
	[DataContract]
	[DataObject, Serializable, CLSCompliant(true)]
	public abstract class JalrevikCqFailedsBase : EntityBase, IJalrevikCqFaileds, IEntityId<JalrevikCqFailedsKey>, ICloneable, IEditableObject, IComponent, IDisposable
	{
	
		#region Variable Declarations
		JalrevikCqFailedsEntityData entityData;
		JalrevikCqFailedsEntityData _originalData;
		JalrevikCqFailedsEntityData backupData;
		string entityTrackingKey;
		
		[NonSerialized]
        TList<JalrevikCqFaileds> parentCollection;
		bool inTxn = false;
		
		#region URNs
		#endregion End of URNs
		#endregion
    
		/// <summary>
		/// Gets the Data Source Name for this Entity.
		/// </summary>
		/// <value>The table name.</value>
		[Browsable(false), XmlIgnore]
		public override string TableName
		{
			get { return "JalrevikCQFaileds"; }
		}
		
		/// <summary>
		/// Gets the Table Column Names for this Entity.
		/// </summary>
		/// <value>The table columns.</value>
		[Browsable(false), XmlIgnore]
		public override string[] TableColumns 
		{
 			get
			{
				// A new array is returned on each call, so a caller that changes it does not
				// affect other callers.
				return new string[]
				{"pcqTrxId",
				"pcqType",
				"pcqDefinition",
				"pcqDate"
				};
			}
		}

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="JalrevikCqFailedsBase"/> class.
		/// </summary>
		public JalrevikCqFailedsBase()
		{
			entityData = new JalrevikCqFailedsEntityData();
			backupData = null;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="JalrevikCqFailedsBase"/> class.
		/// </summary>
		public JalrevikCqFailedsBase(decimal pcqTrxId, string pcqType, byte[] pcqDefinition, DateTime? pcqDate)
		{
			// All values go through the property setters, so change events fire and the key picks
			// up PcqTrxId. The state stays Added.
			this.entityData = new JalrevikCqFailedsEntityData();
			this.backupData = null;

			this.PcqTrxId = pcqTrxId;
			this.PcqType = pcqType;
			this.PcqDefinition = pcqDefinition;
			this.PcqDate = pcqDate;
		}
		
		/// <summary>
		/// A simplified way to quickly populate a Entity With the required parameters.
		/// </summary>
		public static JalrevikCqFaileds CreateJalrevikCqFaileds(decimal pcqTrxId, string pcqType, byte[] pcqDefinition, DateTime? pcqDate)
		{
			// The result starts as Added because setters never promote that state.
			JalrevikCqFaileds newJalrevikCqFaileds = new JalrevikCqFaileds();
			newJalrevikCqFaileds.PcqTrxId = pcqTrxId;
			newJalrevikCqFaileds.PcqType = pcqType;
			newJalrevikCqFaileds.PcqDefinition = pcqDefinition;
			newJalrevikCqFaileds.PcqDate = pcqDate;
			return newJalrevikCqFaileds;
		}

		#endregion Constructors
		#region Properties
		#region PcqTrxId
		/// <summary>
		/// The DataObjectField arguments mark PcqTrxId as primary key, not identity, not nullable.
		/// </summary>
		[DescriptionAttribute("")]
		[Bindable(true)]
		[DataMember]
		[DataObjectField(true, false, false)]
		public virtual decimal PcqTrxId
		{
			get { return entityData.PcqTrxId; }
			set
			{
				if (entityData.PcqTrxId == value)
				{
				  return;
				}
				
                OnColumnChanging(JalrevikCqFailedsColumn.PcqTrxId, entityData.PcqTrxId);
				entityData.PcqTrxId = value;
				// The data field is updated before the key, so when the key writes the value back
				// into this entity, the setter sees an equal value and returns early instead of
				// recursing.
				EntityId.PcqTrxId = value;

				// While deserializing, incoming values must not mark a loaded row as Changed. Only
				// an Unchanged entity is promoted, so Added and Deleted states survive edits.
				if( !_deserializing && entityData.EntityState == EntityState.Unchanged )
				{
                	entityData.EntityState = EntityState.Changed;
				}

                OnColumnChanged(JalrevikCqFailedsColumn.PcqTrxId, entityData.PcqTrxId);
				OnPropertyChanged("PcqTrxId");
			}
		}
		[Browsable(false), DataMember]
		public virtual decimal OriginalPcqTrxId
		{
			get { return entityData.OriginalPcqTrxId; }
			set { entityData.OriginalPcqTrxId = value; }
		}
		#endregion
		
		#region PcqType
		[DescriptionAttribute("")]
		[Bindable(true)]
		[DataMember]
		[DataObjectField(false, false, false, 3)]
		public virtual string PcqType
		{
			get { return entityData.PcqType; }
			set
			{
				if (entityData.PcqType == value)
				{
				  return;
				}
				
                OnColumnChanging(JalrevikCqFailedsColumn.PcqType, entityData.PcqType);
				entityData.PcqType = value;

				if( !_deserializing && entityData.EntityState == EntityState.Unchanged )
				{
                	entityData.EntityState = EntityState.Changed;
				}

                OnColumnChanged(JalrevikCqFailedsColumn.PcqType, entityData.PcqType);
				OnPropertyChanged("PcqType");
			}
		}
		#endregion
		
		#region PcqDefinition
		[DescriptionAttribute("")]
		[Bindable(true)]
		[DataMember]
		[DataObjectField(false, false, false)]
		public virtual byte[] PcqDefinition
		{
			get { return entityData.PcqDefinition; }
			set
			{
				// Arrays compare by reference, so this early return happens only when the same
				// array instance is assigned again.
				if (entityData.PcqDefinition == value)
				{
				  return;
				}
				
                OnColumnChanging(JalrevikCqFailedsColumn.PcqDefinition, entityData.PcqDefinition);
				entityData.PcqDefinition = value;

				if( !_deserializing && entityData.EntityState == EntityState.Unchanged )
				{
                	entityData.EntityState = EntityState.Changed;
				}

                OnColumnChanged(JalrevikCqFailedsColumn.PcqDefinition, entityData.PcqDefinition);
				OnPropertyChanged("PcqDefinition");
			}
		}
		#endregion
		
		#region PcqDate
		[DescriptionAttribute("")]
		[Bindable(true)]
		[XmlElement(IsNullable = true)]
		[DataObjectField(false, false, true)]
		[DataMember]
		public virtual DateTime? PcqDate
		{
			get { return entityData.PcqDate; }
			set
			{
				if (entityData.PcqDate == value)
				{
				  return;
				}
				
                OnColumnChanging(JalrevikCqFailedsColumn.PcqDate, entityData.PcqDate);
				entityData.PcqDate = value;

				if( !_deserializing && entityData.EntityState == EntityState.Unchanged )
				{
                	entityData.EntityState = EntityState.Changed;
				}

                OnColumnChanged(JalrevikCqFailedsColumn.PcqDate, entityData.PcqDate);
				OnPropertyChanged("PcqDate");
			}
		}
		#endregion
		#endregion
		#region Source Foreign Key Property

		#endregion
		#region Target Foreign Key Property

		#endregion

		#region String Properties

		#endregion

		#region Validation

		/// <summary>
		/// Add all validation rules to the rules collection here.
		/// Any object level rules may be specified in the JalrevikCqFaileds entity.
		/// </summary>
		protected override void AddValidationRules()
		{
			this.ValidationRules.AddRule(
                new ValidationRuleHandler(CommonRules.NotNull),
                new ValidationRuleArgs("PcqType", "Pcq Type"));
            
			// Same limit of 3 as the column length declared on PcqType.
			this.ValidationRules.AddRule(
                new ValidationRuleHandler(CommonRules.StringMaxLength),
                new CommonRules.MaxLengthRuleArgs("PcqType", "Pcq Type", 3));
            
			this.ValidationRules.AddRule(
                new ValidationRuleHandler(CommonRules.NotNull),
                new ValidationRuleArgs("PcqDefinition", "Pcq Definition"));
            
		}

	
		#endregion

		#region Methods

		#region Update



		#endregion Update
	
		#region Delete		
		/// <summary>
		/// Handles the cancellation of a new item added through data binding.
		/// </summary>
		public delegate void CancelAddNewEventHandler(object sender, EventArgs e);

		/// <summary>
		/// Occurs when adding this entity as a new item is cancelled.
		/// </summary>
		[field: NonSerialized]
        public event CancelAddNewEventHandler CancelAddNew;

        /// <summary>
        /// Raises the CancelAddNew event.
        /// </summary>
		/// <remarks>Used Internally</remarks>
		public void OnCancelAddNew()
		{
			// Handlers are copied to a local first so an unsubscribe between the null check and
			// the call cannot cause a null call.
			if ( this.SuppressEntityEvents == false )
			{
				CancelAddNewEventHandler handler = CancelAddNew;
				if ( handler != null )
				{
					handler( this, EventArgs.Empty );
				}
			}
		}

		#endregion
	
		#region GetParent
		#endregion
		
		#region Cancel involves Reset and Delete

		#endregion

		#region Explicit IEditableObject Implementation
		void IEditableObject.BeginEdit()
		{
			// Only the first BeginEdit takes a snapshot; nested calls keep the earlier one. The
			// snapshot shares the PcqDefinition array rather than duplicating its bytes.
			if (!inTxn)
			{
				this.backupData = entityData.Clone() as JalrevikCqFailedsEntityData;
				inTxn = true;

			}
		}
		void IEditableObject.CancelEdit()
		{
			if (inTxn)
			{
				// Restores the snapshot taken by BeginEdit. An item that data binding had just
				// added is then removed from its parent list, undoing the add.
				this.entityData = this.backupData;
				this.backupData = null;
				this.inTxn = false;
			
				if (this.bindingIsNew)
				{
					if (this.parentCollection != null)
					{
						this.parentCollection.Remove((JalrevikCqFaileds)this);
					}
				}
			}
		}

		void IEditableObject.EndEdit()
		{
			if (inTxn)
			{
				this.backupData = null;
				
				if ( this.IsDirty )
				{
					// A dirty item added through data binding becomes Added on commit. An existing
					// row moves from Unchanged to Changed.
					if ( this.bindingIsNew )
					{
						this.entityData.EntityState = EntityState.Added;
						this.bindingIsNew = false;
					}
					else if (this.entityData.EntityState == EntityState.Unchanged)
					{
						this.entityData.EntityState = EntityState.Changed;
					}
				}
				
				// Cleared even when nothing changed, so a later cancel does not remove an item
				// that was already committed.
				this.bindingIsNew = false;
				this.inTxn = false;

				
			}
            
		}
		#endregion

		#region Parent

		[XmlIgnore,
		Browsable(false)]
		public override object ParentCollection
		{
			get
			{
				return this.parentCollection;
			}
			set
			{
				// A value of any other type is stored as null.
				this.parentCollection = value as TList<JalrevikCqFaileds>;
			}
		}
		
		/// <summary>
		/// Called when [entity changed].
		/// </summary>
		private void OnEntityChanged()
		{
		    if (this.SuppressEntityEvents)
		    {
		        return;
		    }
		    
			// Collection notifications are held back between BeginEdit and EndEdit, so the parent
			// list only hears about committed edits.
			if (this.inTxn == false && this.parentCollection != null)
			{
				this.parentCollection.EntityChanged(this as JalrevikCqFaileds);
			}
		}
		#endregion
		
		#region Copy Methods
		
		/// <summary>
		/// Returns a typed JalrevikCqFaileds entity which is a deep copy of this entity.
		/// </summary>
		public virtual JalrevikCqFaileds Copy()
		{
			JalrevikCqFaileds copy = new JalrevikCqFaileds();
			// Events are suppressed so that filling the copy notifies no listeners or parent
			// collection. PcqDefinition is shared with this entity, not duplicated.
			copy.SuppressEntityEvents = true;			copy.PcqTrxId = this.PcqTrxId;
			copy.OriginalPcqTrxId = this.OriginalPcqTrxId;
			copy.PcqType = this.PcqType;
			copy.PcqDefinition = this.PcqDefinition;
			copy.PcqDate = this.PcqDate;
			// The state is copied after the values so the copy ends in the source's state rather
			// than keeping the default Added.
			copy.EntityState = this.EntityState;
			copy.SuppressEntityEvents = false;
			return copy;
		}

		#region ICloneable Members
		/// <summary>
		/// Returns a clone of this instance
		/// </summary>
		/// <returns>Returns a clone of this instance</returns>
		public object Clone()
		{
			return this.Copy();
		}
		
		/// <summary>
		/// Returns a Copy using ICloneable.Clone() to make the Copy.
		/// </summary>
		/// <param name="x">X.</param>
		/// <returns>Returns a clone of this instance</returns>
		public static object MakeCopyOf(object x)
		{
		    if (x == null)
		    {
		        return null;
		    }

		    if (x is ICloneable)
			{
				return ((ICloneable)x).Clone();
			}
			else
			{
				throw new NotSupportedException("Object Does Not Implement the ICloneable Interface.");
			}
		}
		#endregion
		
		/// <summary>
		/// Makes a Deep Copy of this object, using the ClonableFactory and EntityHelper classes.
		/// </summary>
		public virtual JalrevikCqFaileds DeepCopy()
		{
		    return EntityHelper.Clone<JalrevikCqFaileds>(this as JalrevikCqFaileds);
		}
		
		#endregion

		#region Reset
		/// <summary>
		/// Cancel any changes to this instance.
		/// </summary>
		public override void CancelChanges()
		{
			((IEditableObject)this).CancelEdit();
			// Returns to the values saved by the last AcceptChanges, if it has run.
			if ( this._originalData != null )
			{
				this.entityData = this._originalData.Clone() as JalrevikCqFailedsEntityData;
			}
		}
		/// <summary>
		/// Saves the original data.
		/// </summary>
		public override void AcceptChanges()
		{
		    base.AcceptChanges();
			this._originalData = null;
			// A separate copy is kept so later edits do not move the baseline used by
			// IsPropertyChanged and HasDataChanged.
			this._originalData = this.entityData.Clone() as JalrevikCqFailedsEntityData;
		}
		
        #endregion

		
		#region IsPropertyChanged

		/// <summary>
		/// Returns true if Property has been changed since last load/save of this entity.
		/// </summary>
		/// <param name="column"></param>
		/// <returns>True if Property has changed, otherwise false.</returns>
		public bool IsPropertyChanged(JalrevikCqFailedsColumn column)
		{
			// Compares against the snapshot from AcceptChanges, so that must have run first. Byte
			// arrays are compared by reference here.
			switch( column )
			{
				case JalrevikCqFailedsColumn.PcqTrxId:
					return entityData.PcqTrxId != _originalData.PcqTrxId;
				case JalrevikCqFailedsColumn.PcqType:
					return entityData.PcqType != _originalData.PcqType;
				case JalrevikCqFailedsColumn.PcqDefinition:
					return entityData.PcqDefinition != _originalData.PcqDefinition;
				case JalrevikCqFailedsColumn.PcqDate:
					return entityData.PcqDate != _originalData.PcqDate;
				default:
					return false;
			}
		}

		/// <summary>
		/// Row Has Changed Returns True If any of the data fields have been modified.
		/// </summary>
		/// <returns>True if any data field has changed, otherwise false.</returns>
		public bool HasDataChanged()
		{
			// The leading false only anchors the generated chain of ORs. Each field is compared
			// with the AcceptChanges snapshot.
			return (
				false
				|| entityData.PcqTrxId != _originalData.PcqTrxId
				|| entityData.PcqType != _originalData.PcqType
				|| entityData.PcqDefinition != _originalData.PcqDefinition
				|| entityData.PcqDate != _originalData.PcqDate				);
		}
		#endregion IsPropertyChanged

		#region Equals and GetHashCode

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
		/// </summary>
		/// <param name="Object1">The <see cref="System.Object"/> instance to compare to this instance.</param>
		/// <returns>
		/// 	<c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object Object1)
		{
			return ((Object1 is JalrevikCqFailedsBase) && Equals(this, (JalrevikCqFailedsBase)Object1));
		}
		
		/// <summary>
		/// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
		public override int GetHashCode()
		{
			// Fields are combined with XOR. A null PcqDate hashes as an empty string.
			return PcqTrxId.GetHashCode() ^ ((PcqType == null) ? string.Empty : PcqType).GetHashCode() ^ ((PcqDefinition == null) ? 0 : PcqDefinition.GetHashCode()) ^ ((PcqDate == null) ? string.Empty : PcqDate.ToString()).GetHashCode();
	    }

		/// <summary>
		/// Equalses the specified to object.
		/// </summary>
		/// <param name="toObject">To object.</param>
		/// <returns>True if To Object is Equal to this object.</returns>
		public virtual bool Equals(JalrevikCqFailedsBase toObject)
		{
			if (toObject == null)
			{
				return false;
			}

			return Equals(this, toObject);
		}

		/// <summary>
		/// Compares the specified objects.
		/// </summary>
		/// <param name="Object1">The object1.</param>
		/// <param name="Object2">The object2.</param>
		public static bool Equals(JalrevikCqFailedsBase Object1, JalrevikCqFailedsBase Object2)
		{
			if (Object1 == null && Object2 == null)
			{
				return true;
			}

			// True when exactly one side is null. The case where both are null returned above.
			if (Object1 == null ^ Object2 == null)
			{
				return false;
			}

			bool equal = true;
			if (Object1.PcqTrxId != Object2.PcqTrxId)
			{
				equal = false;
			}
			if (Object1.PcqType != Object2.PcqType)
			{
				equal = false;
			}
			// PcqDefinition counts as equal only when both entities hold the same array instance,
			// not merely the same bytes.
			if (Object1.PcqDefinition != Object2.PcqDefinition)
			{
				equal = false;
			}
			if (Object1.PcqDate != Object2.PcqDate)
			{
				equal = false;
			}
			return equal;			
		}
		
		#endregion
		#region To String
				
		/// <summary>
		/// Returns a String that represents the current Entity.
		/// </summary>
		/// <returns>String</returns>
		public override string ToString()
		{
			// The type name ({5}) comes first and each field ends with a newline ({4}).
			// PcqDefinition prints as the array type name, not its bytes.
			return string.Format( System.Globalization.CultureInfo.InvariantCulture, 
				"{5}{4}- PcqTrxId: {0}{4}- PcqType: {1}{4}- PcqDefinition: {2}{4}- PcqDate: {3}{4}",
				this.PcqTrxId,this.PcqType,this.PcqDefinition,(this.PcqDate == null) ? string.Empty : this.PcqDate.ToString(), Environment.NewLine, GetType());
		}
		#endregion
		#region IComponent Members
		
		ISite _site;
		
		/// <summary>
		/// Gets or sets the site that is associated with the <see cref="T:System.ComponentModel.Component"/>.
		/// </summary>
		/// <returns>The <see cref="T:System.ComponentModel.ISite"/> object associated with the component; or null, if the component does not have a site.</returns>
		[XmlIgnore, Browsable(false), SoapIgnore]
		public ISite Site
		{
			get { return _site; }
			set { _site = value; }
		}
		#endregion

		#region Serialization

        private bool _deserializing;

		///<summary>
		/// This is used to Initialize before deserialization process.
		///</summary>
		[OnDeserializing]
        private void Initialize_BeforeDeserializing(StreamingContext context)
        {
            // No constructor runs on this path. The data holder is created here so setters have
            // somewhere to write, and the validation rules are registered again.
            _deserializing = true;

			this.entityData = new JalrevikCqFailedsEntityData();
			this.backupData = null;
			this.AddValidationRules();

        }
        
		///<summary>
		/// This is used to Initialize after deserialization process.
		///</summary>
		[OnDeserialized]
        private void Initialize_Deserialized(StreamingContext context)
        {
            // From here on, setter calls count as real edits and can move the state to Changed.
            _deserializing = false;
        }
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Occurs when the component is disposed by a call to the <see cref="M:System.ComponentModel.Component.Dispose"/> method.
		/// </summary>
		[field: NonSerialized]
        public event EventHandler Disposed;

		/// <summary>
		/// Call this to dispose a component and to free any resources associated.
		/// </summary>
		/// <filterPriority>2</filterPriority>
		public virtual void Dispose()
		{
		    // The parent link is cleared before Disposed fires, so handlers see an entity already
		    // detached from its list.
		    this.parentCollection = null;
		    
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">if set to <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				EventHandler eh = Disposed;
				if (eh != null)
				{
					eh(this, EventArgs.Empty);
				}
			}
		}

		#endregion
		#region OnColumnChanged

		/// <summary>
		/// Occurs before a column value changes.
		/// </summary>
		[field: NonSerialized]
		public event JalrevikCqFailedsEventHandler ColumnChanging;

		/// <summary>
		/// Occurs after a column value has changed.
		/// </summary>
		[field: NonSerialized]
		public event JalrevikCqFailedsEventHandler ColumnChanged;

		/// <summary>
		/// Fires the ColumnChanging Event Handler.
		/// </summary>
		/// <param name="column"></param>
		public void OnColumnChanging(JalrevikCqFailedsColumn column)
		{
			// Raised with a null value, so handlers cannot rely on Value for this overload.
			this.OnColumnChanging(column, null);
		}
		
		/// <summary>
		/// Fires the ColumnChanged Event Handler.
		/// </summary>
		/// <param name="column"></param>
		public void OnColumnChanged(JalrevikCqFailedsColumn column)
		{
			this.OnColumnChanged(column, null);
		}
		
		/// <summary>
		/// Fires the ColumnChanging Event Handler.
		/// </summary>
		/// <param name="column"></param>
		/// <param name="value"></param>
		public void OnColumnChanging(JalrevikCqFailedsColumn column, object value)
		{
			// A tracked row that is already stored is dropped from EntityManager tracking before
			// its first change, unless the manager is set to keep changed entities.
			if ( this.IsEntityTracked 
				&& this.EntityState != EntityState.Added
				&& EntityManager.TrackChangedEntities == false )
			{
				EntityManager.StopTracking(this.entityTrackingKey);
			}			

			if ( !SuppressEntityEvents )
			{
				JalrevikCqFailedsEventHandler handler = this.ColumnChanging;
				if ( handler != null )
				{
					handler(this, new JalrevikCqFailedsEventArgs(column, value));
				}
			}
		}
		
		/// <summary>
		/// Fires the ColumnChanged Event Handler.
		/// </summary>
		/// <param name="column"></param>
		/// <param name="value"></param>
		public void OnColumnChanged(JalrevikCqFailedsColumn column, object value )
		{
			if( !SuppressEntityEvents )
			{
				JalrevikCqFailedsEventHandler handler = this.ColumnChanged;
				if ( handler != null )
				{
					handler(this, new JalrevikCqFailedsEventArgs(column, value));
				}
				
				// Only after ColumnChanged has been raised is the parent list notified, and never
				// while events are suppressed.
				this.OnEntityChanged();
			}
		}
		#endregion
		#region ICloneable Members
		/// <summary>
		/// This class stores all the info for this entity.
		/// It is serializable so the data is kept when the entity is serialized.
		/// </summary>
		[Serializable, EditorBrowsable(EditorBrowsableState.Never)]
		protected internal class JalrevikCqFailedsEntityData : ICloneable
		{
			public decimal PcqTrxId;
			public decimal OriginalPcqTrxId;
			/// <summary>
			/// New data starts as Added. Setters only promote Unchanged, so filling a new entity
			/// keeps it Added.
			/// </summary>
			private EntityState currentEntityState = EntityState.Added;

			[Browsable(false), XmlIgnore]
			public EntityState EntityState
			{
				get { return currentEntityState; }
				set { currentEntityState = value; }
			}
			/// <summary>
			/// Non-null defaults give a new entity an empty type code and an empty definition
			/// rather than nulls.
			/// </summary>
			public string PcqType = String.Empty;
			public byte[] PcqDefinition = new Byte[0];
			public DateTime? PcqDate = null;
			#region ICloneable
			/// <summary>
			/// Returns a clone of this object.
			/// </summary>
			public object Clone()
			{
			  // Shallow copy. Value fields and the string are copied, while the PcqDefinition
			  // array is shared between the two instances.
			  return new JalrevikCqFailedsEntityData
			  {
			      PcqTrxId = this.PcqTrxId, 
			      OriginalPcqTrxId = this.OriginalPcqTrxId, 
			      PcqType = this.PcqType, 
			      PcqDefinition = this.PcqDefinition, 
			      PcqDate = this.PcqDate, 
			      EntityState = this.EntityState, 
			   };
			}
			#endregion
		}
		#endregion
		#region PrimaryKey

		/// <summary>
		/// Gets or sets the key of this entity.
		/// </summary>
		[XmlIgnore]
		public virtual JalrevikCqFailedsKey EntityId
		{
			get
			{
				// Created lazily from the current PcqTrxId, and bound back to this entity so key
				// writes reach the entity.
				if ( this._entityId == null)
				{
					this._entityId = new JalrevikCqFailedsKey(this);
				}
		
				return this._entityId;
			}
			set
			{
				// Binding the key to this entity makes later writes to the key's PcqTrxId update
				// the entity too.
				if ( value != null )
				{
					value.Entity = this;
				}
				
				this._entityId = value;
			}			
		}
		JalrevikCqFailedsKey _entityId;
		#endregion PrimaryKey
		#region Delta

		/// <summary>
		/// Gets the current entity state.
		/// </summary>
		/// <value>The state of the entity.</value>
		[Browsable(false), XmlIgnore]
		public override EntityState EntityState
		{
			get { return entityData.EntityState; }
			set { entityData.EntityState = value; }
	    }
	    
	    /// <summary>
		/// The Entity Tracking Key is a way to identify a specific
		/// instance of a singleton entity in the collection.
		/// </summary>
		/// <value>The entity tracking key.</value>
		[XmlIgnore]
		public override string EntityTrackingKey
		{
			get
			{
				if (this.entityTrackingKey == null)
				{
					// The key is built once and cached, e.g. "JalrevikCqFaileds|42" for PcqTrxId
					// 42. A later change to PcqTrxId does not rebuild it.
					this.entityTrackingKey = new StringBuilder("JalrevikCqFaileds").Append("|").Append(this.PcqTrxId.ToString()).ToString();
				}
				return this.entityTrackingKey;
			}
			set
			{
   				if (value != null)
				{
					this.entityTrackingKey = value;
				}
			}
		}
		#endregion
		#endregion
	}
	#endregion
	
	#region JalrevikCqFailedsEventArgs
	/// <summary>
	/// This delegate handles the columnChanging event.
	/// </summary>
	public delegate void JalrevikCqFailedsEventHandler(object sender, JalrevikCqFailedsEventArgs e);

	/// <summary>
	/// Provides additional details about the event being invoked.
	/// </summary>
	public class JalrevikCqFailedsEventArgs: EventArgs
	{
		private JalrevikCqFailedsColumn column;
		private object value;

		/// <summary>
        /// Initializes a new instance of the <see cref="JalrevikCqFailedsEventArgs"/> class.
		/// </summary>
		/// <param name="column"></param>
		public JalrevikCqFailedsEventArgs(JalrevikCqFailedsColumn column)
		{
			this.column = column;
		}
		
		/// <summary>
        /// Initializes a new instance of the <see cref="JalrevikCqFailedsEventArgs"/> class.
		/// </summary>
		/// <param name="column"></param>
		/// <param name="value"></param>
		public JalrevikCqFailedsEventArgs(JalrevikCqFailedsColumn column, object value)
		{
			this.column = column;
			this.value = value;
		}
		
		public JalrevikCqFailedsColumn Column
		{
			get {return column;}
		}

		public object Value
		{
			get {return value;}
		}
	}
	#endregion

	#region JalrevikCqFailedsComparer
	/// <summary>
	/// IComparer for JalrevikCqFaileds
	/// </summary>
	public class JalrevikCqFailedsComparer : System.Collections.Generic.IComparer<JalrevikCqFaileds>
	{
		JalrevikCqFailedsColumn whichComparison;
		/// <summary>
		/// Initializes a new instance of the <see cref="JalrevikCqFailedsComparer"/> class.
		/// </summary>
		public JalrevikCqFailedsComparer() { this.whichComparison = JalrevikCqFailedsColumn.PcqTrxId; }

		/// <summary>
		/// Initializes a new instance of the <see cref="JalrevikCqFailedsComparer"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		public JalrevikCqFailedsComparer(JalrevikCqFailedsColumn column)
		{
			this.whichComparison = column;
		}

		/// <summary>
		/// Determines whether the specified objects are equal.
		/// </summary>
		/// <param name="a">The first object to compare.</param>
		/// <param name="b">The second object to compare.</param>
		/// <returns>
		/// 	<c>true</c> if the specified objects are equal; otherwise, <c>false</c>.
		/// </returns>
		public bool Equals(JalrevikCqFaileds a, JalrevikCqFaileds b)
		{
			return this.Compare(a, b) == 0;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <param name="entity">The entity.</param>
		public int GetHashCode(JalrevikCqFaileds entity)
		{
			// Uses the entity's own hash, which covers all four fields, while Equals here follows
			// only the chosen column.
			return entity.GetHashCode();
		}
		
		/// <summary>
		/// Compares.
		/// </summary>
		/// <param name="a">a.</param>
		/// <param name="b">The b.</param>
		public int Compare(JalrevikCqFaileds a, JalrevikCqFaileds b)
		{
			// The column's name is passed as the property name to compare by. A new comparer is
			// built on every call.
			EntityPropertyComparer comparer = new EntityPropertyComparer(this.whichComparison.ToString());
			return comparer.Compare(a, b);
		}
		
		/// <summary>
		/// A wrapper for Compare().
		/// </summary>
		public JalrevikCqFailedsColumn WhichComparison
		{
			get { return this.whichComparison; }
			set { this.whichComparison = value; }
		}
	}
	#endregion
	
    #region JalrevikCqFailedsKey
	/// <summary>
	/// Wraps the unique identifier values for the JalrevikCqFaileds object.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class JalrevikCqFailedsKey : EntityKeyBase
	{
		#region Constructors
        /// <summary>
		/// Initializes a new instance of the <see cref="JalrevikCqFailedsKey"/> class.
        /// </summary>
        public JalrevikCqFailedsKey()
        {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JalrevikCqFailedsKey"/> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		public JalrevikCqFailedsKey( JalrevikCqFailedsBase entity )
		{
			// The entity is bound before the id is copied. Copying the same value back into it
			// then returns early in its setter.
			this.Entity = entity;
			if( entity == null )
			{
				return;
			}

			this.PcqTrxId = entity.PcqTrxId;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JalrevikCqFailedsKey"/> class.
		/// </summary>
		/// <param name="pcqTrxId">The transaction id.</param>
		public JalrevikCqFailedsKey( decimal pcqTrxId )
		{
			this.PcqTrxId = pcqTrxId;
		}
		#endregion Constructors

		#region Properties
		
		/// <summary>
		/// Gets or sets the JalrevikCqFaileds Object.
		/// </summary>
		/// <value>The entity.</value>
		public JalrevikCqFailedsBase Entity
		{
			set
			{
				this._entity = value;
			}
			get
			{
				return this._entity;
			}
		}
		JalrevikCqFailedsBase _entity = null;

		public System.Decimal PcqTrxId
		{
			get
			{
				return _pcqTrxId;
			}
			set
			{
			    // Writing through to the entity re-enters the entity's setter, which pushes the
			    // value back here once more. The entity's equality check ends that loop after one
			    // round.
			    if ( Entity != null )
			    {
			       Entity.PcqTrxId = value;
			    }
				_pcqTrxId = value;
			}
		}

		#endregion Properties
		#region Methods	
		/// <summary>
		/// Loads the key values from a dictionary.
		/// </summary>
		public override void Load(System.Collections.IDictionary values)
		{
			if ( values == null )
			{
				return;
			}
			
			// A missing or null "PcqTrxId" entry loads as 0. Other values are converted to
			// decimal.
			this.PcqTrxId = (values["PcqTrxId"] != null) ? (decimal)EntityUtil.ChangeType(values["PcqTrxId"], typeof(decimal)) : 0.0m;
		}

		/// <summary>
		/// Converts to dictionary.
		/// </summary>
		public override IDictionary ToDictionary()
		{
			// Capacity 1 because the key has a single column.
			IDictionary Hashtable = new System.Collections.Hashtable(1);
			Hashtable.Add("PcqTrxId", this.PcqTrxId);
			return Hashtable;
		}
		#endregion Methods
		
		#region To String
		/// <summary>
		/// To the string.
		/// </summary>
		public override string ToString()
		{
			return String.Format("PcqTrxId: {0}{1}", this.PcqTrxId, Environment.NewLine);
		}
		#endregion To String
		
		#region Private Member Variables
		decimal _pcqTrxId;
		#endregion Private Member Variables
	}
	#endregion
}
