/*
 * Generated data entities for process-instance records: a single-integer identity key, an
 * attribute entity that keeps its column values in a swappable data object, and the event-args,
 * comparer and three-part key types that serve that entity. Each property setter on the attribute
 * entity skips equal values, raises changing and changed events, and moves the state from
 * Unchanged to Changed. For the three key columns, the setter also writes through to a lazily
 * created key, which writes back to the entity. Three data snapshots drive undo: the live one, a
 * backup taken by BeginEdit for data-binding edits, and an original taken by AcceptChanges that
 * CancelChanges restores and the change checks compare against. Keys convert to and from
 * dictionaries, and outside edit transactions the entity notifies its parent list after each
 * column change.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.Common;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;

#region BprInstancesKey
namespace JALREVIK.BPMSuite.Services.BPService.Entities{
	/// <summary>
	///		Represents the unique identity of a <see cref="BprInstancesBase"/> object.
	/// </summary>
	[CLSCompliant(true)]
	[Serializable()]
	public class BprInstancesKey : EntityKeyBase {
		/// <summary>
		/// The entity this key is bound to, or null for a free-standing key; while it is set, every
		/// write to InsId is pushed into it.
		/// </summary>
		private BprInstancesBase _entity;
		private int _insId;
	
		/// <summary>
		/// Default constructor.
		/// </summary>
		public BprInstancesKey() 
		{
		}

		/// <summary>
		/// Constructor that takes a <see cref="BprInstancesBase"/> parameter.
		/// </summary>
		/// <param name="entity">Entity object.</param>
		public BprInstancesKey(BprInstancesBase entity) {
			// Entity is assigned before InsId, so the InsId setter below also writes the value
			// back into the entity it was read from.
			Entity = entity;
			if( entity != null ) {
				InsId = entity.InsId;
			}
		}

		/// <summary>
		/// Constructor that takes all primary key values.
		/// </summary>
		/// <param name="insId">InsId</param>
		public BprInstancesKey(int insId) {
			// No entity is bound here, so only the local field changes.
			InsId = insId;
		}
		
		/// <summary>
		/// This is a reference to the entity object that this key represents.
		/// </summary>
		public BprInstancesBase Entity {
			get {
				return _entity;
			}
			set { 
				_entity = value; 
			}
		}
		
		/// <summary>
		/// InsId
		/// </summary>
		public int InsId {
			get {
				return _insId;
			}
			
			set {
				// Keeps the bound entity's column in step with the key; with no entity, only the
				// field is set.
				if (Entity != null) {
					Entity.InsId = value;
				}
				_insId = value;
			}
		}
		
		/// <summary>
		/// Loads this key from the supplied dictionary.
		/// </summary>
		/// <param name="values">Dictionary of key values.</param>
		public override void Load(IDictionary values)
		{
			// A null dictionary leaves the current value untouched.
			if ( values != null )
			{
				// A null "InsId" entry becomes 0; any other value is converted to Int32 through
				// EntityUtil.ChangeType.
				InsId = ( values["InsId"] != null ) ? (System.Int32)EntityUtil.ChangeType(values["InsId"], typeof(System.Int32)) : 0;
			}
		}

		/// <summary>
		/// Returns a dictionary representation of this key.
		/// </summary>
		/// <returns>Dictionary object containing key properties and values.</returns>
		public override IDictionary ToDictionary()
		{
			IDictionary values = new Hashtable();
			// The entry name matches the one Load reads, so the output of ToDictionary can be fed
			// back to Load.
			values.Add("InsId", InsId);
			return values;
		}

		/// <summary>
		/// Returns a string representation of this key.
		/// </summary>
		/// <returns>String object containing key properties and values.</returns>
		public override string ToString()
		{
			// Example: InsId 7 gives "InsId: 7" followed by a newline.
			return string.Format("InsId: {0}{1}", this.InsId, Environment.NewLine);
		}
	}
}
#endregion

#region BprInstAttributes
namespace JALREVIK.BPMSuite.Services.BPService.Entities{
	/// <summary>
	/// Concrete entity type that Copy and CreateBprInstAttributes build and that the parent list,
	/// the casts and the comparer are typed on; it adds nothing to the base.
	/// </summary>
	[CLSCompliant(true)]
	[Serializable()]
	public class BprInstAttributes : BprInstAttributesBase
	{
		public BprInstAttributes() : base() {}
	}
}
#endregion

#region BprInstAttributesBase
namespace JALREVIK.BPMSuite.Services.BPService.Entities{
	[CLSCompliant(true)]
	[DataContract()]
	[DataObject()]
	[Serializable()]
	public abstract class BprInstAttributesBase : EntityBase, IBprInstAttributes, IEntityId<BprInstAttributesKey>, IEntity, ICloneable, IEditableObject, IComponent, IDisposable, INotifyPropertyChanged
	{
		#region Variable Declarations
		/// <summary>
		/// Excluded from serialization, so a deserialized entity is detached from any list until
		/// ParentCollection is set again.
		/// </summary>
		[NonSerialized]
		private TList<BprInstAttributes> parentCollection;
		/// <summary>
		/// Live column values and EntityState; replacing this object (CancelEdit, CancelChanges)
		/// reverts all columns and the state at once.
		/// </summary>
		private BprInstAttributesEntityData entityData;
		/// <summary>
		/// Snapshot taken by AcceptChanges and null until then; IsPropertyChanged and
		/// HasDataChanged dereference it.
		/// </summary>
		private BprInstAttributesEntityData _originalData;
		/// <summary>
		/// Copy taken by the first BeginEdit and restored by CancelEdit; null outside an edit.
		/// </summary>
		private BprInstAttributesEntityData backupData;
		/// <summary>
		/// True between BeginEdit and EndEdit or CancelEdit; it makes repeated BeginEdit calls keep
		/// the first snapshot and holds back parent-list notifications.
		/// </summary>
		private bool inTxn;
		private string entityTrackingKey;
		/// <summary>
		/// Set only while a serializer fills the object, so setters then leave EntityState alone.
		/// </summary>
		private bool _deserializing;

		#endregion
	
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstAttributesBase"/> class.		
		/// </summary>
		public BprInstAttributesBase()
		{ 
			// The new data object starts in the Added state, so a fresh entity counts as a row to
			// insert.
			entityData = new BprInstAttributesEntityData();
			backupData = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstAttributesBase"/> class.
		/// </summary>
		public BprInstAttributesBase(System.Int32 pngInsId, System.String atrId, System.String atrValue, System.Byte[] atrExtendedValue, System.String usrId, System.Int32 pngId) 
		{
			entityData = new BprInstAttributesEntityData();
			backupData = null;

			// Assigned through the setters, so each assignment raises column events and, for the
			// three key columns, updates EntityId; the state stays Added because setters only
			// promote from Unchanged.
			this.PngInsId = pngInsId;
			this.AtrId = atrId;
			this.AtrValue = atrValue;
			this.AtrExtendedValue = atrExtendedValue;
			this.UsrId = usrId;
			this.PngId = pngId;
		}

		/// <summary>
		/// Does the same as the six-argument constructor but returns the concrete type built
		/// through its parameterless constructor.
		/// </summary>
		public static BprInstAttributes CreateBprInstAttributes(System.Int32 pngInsId, System.String atrId, System.String atrValue, System.Byte[] atrExtendedValue, System.String usrId, System.Int32 pngId)
		{
			BprInstAttributes newBprInstAttributes = new BprInstAttributes();
			newBprInstAttributes.PngInsId = pngInsId;
			newBprInstAttributes.AtrId = atrId;
			newBprInstAttributes.AtrValue = atrValue;
			newBprInstAttributes.AtrExtendedValue = atrExtendedValue;
			newBprInstAttributes.UsrId = usrId;
			newBprInstAttributes.PngId = pngId;
			return newBprInstAttributes;
		}

		#endregion

		#region Properties	
	
		#region PngInsId
		/// <summary>
		///  Gets or sets the PngInsId property.
		/// </summary>
		[Bindable(true)]
		[DataObjectField(true, false, false)]
		[DataMember()]
		[Description("")]
		public virtual System.Int32 PngInsId
		{
			get { return entityData.PngInsId; }

			set { 
				// An unchanged value returns early with no event and no state change; this early
				// return also ends the write-back loop with the key below.
				if(entityData.PngInsId == value)
				{
					return;
				}
							
				// The changing event carries the old value; the changed event below carries the
				// new one.
				OnColumnChanging(BprInstAttributesColumn.PngInsId, entityData.PngInsId);

				entityData.PngInsId = value;

				// Order matters: the data field is written first, so when the key writes the same
				// value back into this setter, the equality check returns at once. Example:
				// setting 5 over 3 stores 5; the key is created or updated with 5 and calls back
				// with 5, which equals the stored 5, so the call stops.
				this.EntityId.PngInsId = value;

				// Only Unchanged moves to Changed; Added stays Added so a new row is still
				// inserted, and nothing moves while deserializing.
				if (!_deserializing && this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
				{ 
					this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed; 
				}
								
				OnColumnChanged(BprInstAttributesColumn.PngInsId, entityData.PngInsId);
				OnPropertyChanged("PngInsId");
			}
		}
		#endregion PngInsId
		
		#region OriginalPngInsId
		/// <summary>
		///  Gets the original PngInsId property.
		/// </summary>
		[Browsable(false)]
		[DataMember()]
		public virtual System.Int32 OriginalPngInsId
		{
			// Plain storage with no events and no state change; Copy uses it to carry the original
			// key value across.
			get { return entityData.OriginalPngInsId; } 
			set { entityData.OriginalPngInsId = value; }
		}
		#endregion OriginalPngInsId
		
		#region AtrId
		/// <summary>
		///  Gets or sets the AtrId property.
		/// </summary>
		[Bindable(true)]
		[DataObjectField(true, false, false, 30)]
		[DataMember()]
		[Description("")]
		public virtual System.String AtrId
		{
			get { return entityData.AtrId; }

			set { 
				// String == compares by content, so assigning an equal but distinct string does
				// nothing.
				if(entityData.AtrId == value)
				{
					return;
				}
							
				OnColumnChanging(BprInstAttributesColumn.AtrId, entityData.AtrId);

				entityData.AtrId = value;

				// AtrId is part of the three-column key, so the key is kept in step as for
				// PngInsId.
				this.EntityId.AtrId = value;

				if (!_deserializing && this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
				{ 
					this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed; 
				}
								
				OnColumnChanged(BprInstAttributesColumn.AtrId, entityData.AtrId);
				OnPropertyChanged("AtrId");
			}
		}
		#endregion AtrId
		
		#region OriginalAtrId
		/// <summary>
		///  Gets the original AtrId property.
		/// </summary>
		[Browsable(false)]
		[DataMember()]
		public virtual System.String OriginalAtrId
		{
			get { return entityData.OriginalAtrId; } 
			set { entityData.OriginalAtrId = value; }
		}
		#endregion OriginalAtrId
		
		#region AtrValue
		/// <summary>
		///  Gets or sets the AtrValue property.
		/// </summary>
		[Bindable(true)]
		[DataObjectField(true, false, false, 250)]
		[DataMember()]
		[Description("")]
		public virtual System.String AtrValue
		{
			get { return entityData.AtrValue; }

			set { 
				if(entityData.AtrValue == value)
				{
					return;
				}
							
				OnColumnChanging(BprInstAttributesColumn.AtrValue, entityData.AtrValue);

				entityData.AtrValue = value;

				// Third key column, with the same write-back as PngInsId.
				this.EntityId.AtrValue = value;

				if (!_deserializing && this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
				{ 
					this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed; 
				}
								
				OnColumnChanged(BprInstAttributesColumn.AtrValue, entityData.AtrValue);
				OnPropertyChanged("AtrValue");
			}
		}
		#endregion AtrValue
		
		#region OriginalAtrValue
		/// <summary>
		///  Gets the original AtrValue property.
		/// </summary>
		[Browsable(false)]
		[DataMember()]
		public virtual System.String OriginalAtrValue
		{
			get { return entityData.OriginalAtrValue; } 
			set { entityData.OriginalAtrValue = value; }
		}
		#endregion OriginalAtrValue
		
		#region AtrExtendedValue
		/// <summary>
		///  Gets or sets the AtrExtendedValue property.
		/// </summary>
		[Bindable(true)]
		[DataObjectField(false, false, true)]
		[DataMember()]
		[Description("")]
		[XmlElement(IsNullable=true)]
		public virtual System.Byte[] AtrExtendedValue
		{
			get { return entityData.AtrExtendedValue; }

			set { 
				// Arrays compare by reference here, so a new array with the same bytes still
				// counts as a change, while editing the current array in place raises nothing.
				if(entityData.AtrExtendedValue == value)
				{
					return;
				}
							
				OnColumnChanging(BprInstAttributesColumn.AtrExtendedValue, entityData.AtrExtendedValue);

				// Not a key column, so EntityId is not touched.
				entityData.AtrExtendedValue = value;

				if (!_deserializing && this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
				{ 
					this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed; 
				}
								
				OnColumnChanged(BprInstAttributesColumn.AtrExtendedValue, entityData.AtrExtendedValue);
				OnPropertyChanged("AtrExtendedValue");
			}
		}
		#endregion AtrExtendedValue
		
		#region UsrId
		/// <summary>
		///  Gets or sets the UsrId property.
		/// </summary>
		[Bindable(true)]
		[DataObjectField(false, false, true, 25)]
		[DataMember()]
		[Description("")]
		[XmlElement(IsNullable=true)]
		public virtual System.String UsrId
		{
			get { return entityData.UsrId; }

			set { 
				if(entityData.UsrId == value)
				{
					return;
				}
							
				OnColumnChanging(BprInstAttributesColumn.UsrId, entityData.UsrId);

				entityData.UsrId = value;

				if (!_deserializing && this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
				{ 
					this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed; 
				}
								
				OnColumnChanged(BprInstAttributesColumn.UsrId, entityData.UsrId);
				OnPropertyChanged("UsrId");
			}
		}
		#endregion UsrId
		
		#region PngId
		/// <summary>
		///  Gets or sets the PngId property.
		/// </summary>
		[Bindable(true)]
		[DataObjectField(false, false, false)]
		[DataMember()]
		[Description("")]
		public virtual System.Int32 PngId
		{
			get { return entityData.PngId; }

			set { 
				if(entityData.PngId == value)
				{
					return;
				}
							
				OnColumnChanging(BprInstAttributesColumn.PngId, entityData.PngId);

				entityData.PngId = value;

				if (!_deserializing && this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
				{ 
					this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed; 
				}
								
				OnColumnChanged(BprInstAttributesColumn.PngId, entityData.PngId);
				OnPropertyChanged("PngId");
			}
		}
		#endregion PngId
		#endregion Properties
		
		/// <summary>
		/// Limits match the DataObjectField lengths: AtrId required and at most 30, AtrValue
		/// required and at most 250, UsrId optional and at most 25; the remaining columns get no
		/// rules.
		/// </summary>
		protected override void AddValidationRules()
		{
			ValidationRules.AddRule(CommonRules.NotNull, new ValidationRuleArgs("AtrId", "Atr Id"));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("AtrId", "Atr Id", 30));
			ValidationRules.AddRule(CommonRules.NotNull, new ValidationRuleArgs("AtrValue", "Atr Value"));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("AtrValue", "Atr Value", 250));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UsrId", "Usr Id", 25));
		}

		#region Table MetaData
		[XmlIgnore]
		[Browsable(false)]
		public override string TableName
		{
			get { return "BprInstAttributes"; }
		}
		
		[XmlIgnore]
		[Browsable(false)]
		public override string[] TableColumns
		{
			get
			{
				// A new array on each call, in the same order as the constructor parameters.
				return new string[] { "PngInsId", "AtrId", "AtrValue", "AtrExtendedValue", "UsrId", "PngId" };
			}
		}

		#endregion
		
		#region ICloneable Members
		
		/// <summary>
		/// Tells a bound list that an added row was abandoned; does nothing while entity events are
		/// suppressed.
		/// </summary>
		public void OnCancelAddNew()
		{
			if (SuppressEntityEvents) return;
			// Copying the delegate to a local means a handler removed between the check and the
			// call cannot produce a null invocation.
			CancelAddNewEventHandler handler = CancelAddNew;
			if ( handler != null )
			{
				handler(this, EventArgs.Empty);
			}
		}
		
		[field: NonSerialized]
		public event CancelAddNewEventHandler CancelAddNew;
		public delegate void CancelAddNewEventHandler(object sender, EventArgs e);

		#region IEditableObject Members

		/// <summary>
		/// Only the first call takes a snapshot, so nested BeginEdit calls do not overwrite the
		/// state to return to.
		/// </summary>
		void IEditableObject.BeginEdit()
		{
			if (!inTxn) 
			{
				this.backupData = this.entityData.Clone() as BprInstAttributesEntityData;
				inTxn = true;
			}
		}

		void IEditableObject.CancelEdit()
		{
			if (this.inTxn) 
			{
				// Restores the columns and EntityState together, since the state lives in the data
				// object.
				entityData = this.backupData;
                this.backupData = null;
				this.inTxn = false;
				// A row added through binding and then cancelled is taken out of its list again.
				if (this.bindingIsNew) 
				{
					if (this.parentCollection != null) 
					{
						parentCollection.Remove(( BprInstAttributes ) this);
					}
				}
			}
		}

		void IEditableObject.EndEdit()
		{
			if (this.inTxn) 
			{
				this.backupData = null;
				// A binding-added row becomes Added, or an Unchanged row becomes Changed, only
				// when the base reports dirty data.
				if (this.IsDirty) 
				{
					if (this.bindingIsNew) 
					{
						this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Added;
						this.bindingIsNew = false;
					}
					else if (this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
					{ 
						this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed; 
					}
				}
				// Cleared whether or not the data was dirty, so a later cancel no longer removes
				// the row.
				this.bindingIsNew = false;
				this.inTxn = false;
			}
		}

		#endregion
		
		[XmlIgnore]
		[Browsable(false)]
		public override object ParentCollection
		{
			get { return parentCollection; }
			// Any value that is not a TList<BprInstAttributes> is stored as null.
			set { parentCollection = value as TList<BprInstAttributes>; }
		}
		
		private void OnEntityChanged()
		{
			if (SuppressEntityEvents) return;
			// Column changes made inside a BeginEdit/EndEdit pair are not reported to the list.
			if (!inTxn && parentCollection != null)
				parentCollection.EntityChanged(this as BprInstAttributes);
		}
		
		
		/// <summary>
		///	Creates a new <see cref="BprInstAttributes"/> object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="BprInstAttributes"/> object that is a copy of this instance.</returns>
		public virtual BprInstAttributes Copy()
		{
			BprInstAttributes copy = new BprInstAttributes();
			// Silences events on the copy while its fields are filled; the tracking check at the
			// top of OnColumnChanging still runs.
			copy.SuppressEntityEvents = true;
					copy.PngInsId = this.PngInsId;
			copy.OriginalPngInsId = this.OriginalPngInsId;
					copy.AtrId = this.AtrId;
			copy.OriginalAtrId = this.OriginalAtrId;
					copy.AtrValue = this.AtrValue;
			copy.OriginalAtrValue = this.OriginalAtrValue;
					// The byte array is shared with the source, not duplicated.
					copy.AtrExtendedValue = this.AtrExtendedValue;
					copy.UsrId = this.UsrId;
					copy.PngId = this.PngId;
			// Copied last, so the copy ends in the source's state whatever the setters did.
			copy.EntityState = this.EntityState;
			copy.SuppressEntityEvents = false;
			return copy;
		}
		
		/// <summary>
		///	Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public object Clone()
		{
			return Copy();
		}
		
		/// <summary>
		/// Returns null for null and the Clone result for ICloneable values, and throws
		/// NotSupportedException for anything else.
		/// </summary>
		public static object MakeCopyOf(object x) 
		{
			if (x == null) return null;
			if (x is ICloneable) 
			{
				return ((ICloneable) x).Clone();
			}
			else 
			{
				throw new NotSupportedException("Object Does Not Implement the ICloneable Interface.");
			}
		}
	    
		/// <summary>
		///	Creates a new <see cref="BprInstAttributes"/> object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="BprInstAttributes"/> object that is a copy of this instance.</returns>
		public virtual BprInstAttributes DeepCopy()
		{
			// Uses EntityHelper.Clone instead of the field-by-field Copy above.
			return EntityHelper.Clone<BprInstAttributes>(this as BprInstAttributes);
		}

		#endregion		

		#region Methods	
		
        /// <summary>
        /// Reverts in two steps: first it drops any open binding edit, then, if AcceptChanges has
        /// run, it returns to the accepted snapshot.
        /// </summary>
        public override void CancelChanges()
        {
        	((IEditableObject)this).CancelEdit();
			if ( this._originalData != null )
			{
        		// Installs a clone so later edits leave the stored snapshot intact and
        		// CancelChanges can be repeated.
        		this.entityData = this._originalData.Clone() as BprInstAttributesEntityData;
			}
        }
        	
		public override void AcceptChanges()
		{
			// The base runs first; the snapshot then holds the accepted values and state.
			base.AcceptChanges();
			this._originalData = null;
			this._originalData = this.entityData.Clone() as BprInstAttributesEntityData;
		}
		
		/// <summary>
		/// Compares the live value with the AcceptChanges snapshot, so AcceptChanges must have run
		/// first; strings compare by content, the array by reference, and unknown columns report
		/// false.
		/// </summary>
		public bool IsPropertyChanged( BprInstAttributesColumn column )
		{
			switch(column)
			{
				case BprInstAttributesColumn.PngInsId:
					return ( entityData.PngInsId == _originalData.PngInsId ) ? false : true;
				case BprInstAttributesColumn.AtrId:
					return ( entityData.AtrId == _originalData.AtrId ) ? false : true;
				case BprInstAttributesColumn.AtrValue:
					return ( entityData.AtrValue == _originalData.AtrValue ) ? false : true;
				case BprInstAttributesColumn.AtrExtendedValue:
					return ( entityData.AtrExtendedValue == _originalData.AtrExtendedValue ) ? false : true;
				case BprInstAttributesColumn.UsrId:
					return ( entityData.UsrId == _originalData.UsrId ) ? false : true;
				case BprInstAttributesColumn.PngId:
					return ( entityData.PngId == _originalData.PngId ) ? false : true;
				default:
					return false;
			}
		}
		
		/// <summary>
		/// True if any of the six columns differs from the AcceptChanges snapshot; like
		/// IsPropertyChanged, this needs that snapshot to exist.
		/// </summary>
		public bool HasDataChanged()
		{
			return (// Explicitly check another value so the resulting statement is not empty
				true == false  
				|| (entityData.PngInsId == _originalData.PngInsId ? false : true)
				|| (entityData.AtrId == _originalData.AtrId ? false : true)
				|| (entityData.AtrValue == _originalData.AtrValue ? false : true)
				|| (entityData.AtrExtendedValue == _originalData.AtrExtendedValue ? false : true)
				|| (entityData.UsrId == _originalData.UsrId ? false : true)
				|| (entityData.PngId == _originalData.PngId ? false : true)
			);
		}

			/// <summary>
		///	Override of ToString to return a string representation of this object.
		/// </summary>
		/// <returns>String.</returns>
		public override string ToString()
		{
			// Placeholder 7 is the runtime type name and 6 the newline, so the output is the type
			// name followed by one "- Name: value" line per column; the byte array prints as its
			// type name.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{7}{6}- PngInsId: {0}{6}- AtrId: {1}{6}- AtrValue: {2}{6}- AtrExtendedValue: {3}{6}- UsrId: {4}{6}- PngId: {5}{6}", PngInsId, AtrId, AtrValue, AtrExtendedValue == null ? string.Empty : AtrExtendedValue.ToString(), UsrId == null ? string.Empty : UsrId.ToString(), PngId, System.Environment.NewLine, this.GetType());
		}
		#endregion
		
		#region Cloneable Methods		
		
		public override bool Equals(object Object1)
		{
			// Any object not derived from BprInstAttributesBase, including null, is unequal.
			return Object1 is BprInstAttributesBase && Equals(this, (BprInstAttributesBase)Object1);
		}

		public override int GetHashCode()
		{
			// The byte array contributes only its type name,
			// so its contents do not affect the hash.
			return PngInsId.GetHashCode() ^ (AtrId == null ? String.Empty : AtrId).GetHashCode() ^ (AtrValue == null ? String.Empty : AtrValue).GetHashCode() ^ (AtrExtendedValue == null ? String.Empty : AtrExtendedValue.ToString()).GetHashCode() ^ (UsrId == null ? String.Empty : UsrId.ToString()).GetHashCode() ^ PngId.GetHashCode();
		}
			
		/// <summary>
		/// Compares all six columns, not just the key.
		/// </summary>
		public virtual bool Equals(BprInstAttributesBase toObject)
		{
			if (toObject == null)
			{
				return false;
			}
			return Equals(this, toObject);
		}
		
		public static bool Equals(BprInstAttributesBase Object1, BprInstAttributesBase Object2)
		{
			#region Check for null
			// Two nulls are equal; exactly one null is unequal.
			if (Object1 == null && Object2 == null)			
			{
				return true;		
			}			
			if ((Object1 == null && Object2 != null) || (Object1 != null && Object2 == null))			
			{				
				return false;			
			}						
			#endregion
			
			bool Equal = true;
						
			if (Object1.PngInsId != Object2.PngInsId) 
			{
				Equal = false;
			}
			if (Object1.AtrId != Object2.AtrId) 
			{
				Equal = false;
			}
			if (Object1.AtrValue != Object2.AtrValue) 
			{
				Equal = false;
			}
			// The array test is by reference, so two entities holding equal bytes in separate
			// arrays are not equal.
			if (Object1.AtrExtendedValue != null && Object2.AtrExtendedValue != null)
			{
				if (Object1.AtrExtendedValue != Object2.AtrExtendedValue) 
				{
					Equal = false;
				}
			}
			else if (Object1.AtrExtendedValue == null ^ Object2.AtrExtendedValue == null) 
			{
				Equal = false;
			}
			// Both null counts as equal and one null as unequal; otherwise the contents are
			// compared.
			if (Object1.UsrId != null && Object2.UsrId != null)
			{
				if (Object1.UsrId != Object2.UsrId) 
				{
					Equal = false;
				}
			}
			else if (Object1.UsrId == null ^ Object2.UsrId == null) 
			{
				Equal = false;
			}
			if (Object1.PngId != Object2.PngId) 
			{
				Equal = false;
			}

			// Every check runs even after a mismatch; any failed check leaves this false.
			return Equal;
		}
			
		#endregion
	
		#region  IComponent Members

		private ISite _site;
		[XmlIgnore]
		[SoapIgnore]
		[Browsable(false)]
		public ISite Site
		{
			get {
				return _site;
			}
			set {
				_site = value;
			}
		}

		[field: NonSerialized]
		public event EventHandler Disposed;

		/// <summary>
		/// Detaches from the parent list before raising Disposed.
		/// </summary>
		public virtual void Dispose()
		{
			this.parentCollection = null;
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
		
		#region IDisposable Members

		/// <summary>
		/// Disposed is raised only on explicit disposal; no other resources are released.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if (this.Disposed != null) 
				{
					this.Disposed(this, EventArgs.Empty);
				}
			}
			
		}
		#endregion

		#region IEntityId<BprInstAttributesKey> Members

		private BprInstAttributesKey _entityId;

		/// <summary>
		/// Gets or sets the EntityId for this instance.
		/// </summary>
		[XmlIgnore]
		public virtual BprInstAttributesKey EntityId
		{
			get
			{
				// Created on first access from the current column values and bound to this entity;
				// the setters keep it in step afterwards.
				if ( _entityId == null ) 
				{
					_entityId = new BprInstAttributesKey(this);
				}
				return _entityId;
			}
			set
			{
				// Binding a new key only sets its Entity reference; its values are not copied into
				// the columns.
				if ( value != null )
				{
					value.Entity = this;
				}
				_entityId = value;
			}
		}
		#endregion
		
		#region IEntity Members
		
		/// <summary>
		/// Gets or Sets EntityState.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override JALREVIK.BPMSuite.Services.BPService.Entities.EntityState EntityState
		{
			// Stored in the data object, so replacing the data object also replaces the state.
			get { return entityData.EntityState; }
			set { entityData.EntityState = value; }
		}
		
		/// <summary>
		/// Gets the entity tracking key.
		/// </summary>
		[XmlIgnore]
		public override string EntityTrackingKey
		{
			get {
				// Built once from the three key columns and cached; later key changes do not
				// rebuild it. Example: PngInsId 5, AtrId "A" and AtrValue "X" give
				// "BprInstAttributes|5|A|X".
				if(entityTrackingKey == null)
				{
					entityTrackingKey = new StringBuilder("BprInstAttributes").Append("|").Append(this.PngInsId.ToString()).Append("|").Append(this.AtrId.ToString()).Append("|").Append(this.AtrValue.ToString()).ToString();
				}
				return entityTrackingKey;
				}
				set {
				// A null assignment is ignored, so the cached key cannot be cleared this way.
				if( value != null ) {
					entityTrackingKey = value;
				}
			}
		}
		#endregion

	#region Deserialization
		
		/// <summary>
		/// Serializers do not run the constructor, so the data object and the validation rules are
		/// created here, and the flag stops the incoming setter calls from marking the entity
		/// Changed.
		/// </summary>
		[OnDeserializing()]
		void Initialize_BeforeDeserializing(StreamingContext context)
		{
			_deserializing = true;
			entityData = new BprInstAttributesEntityData();
			backupData = null;		
			AddValidationRules();
		}
		
        [OnDeserialized()]
        void Initialize_Deserialized(StreamingContext context)
        {
			// From here on, setters again promote Unchanged to Changed.
			_deserializing = false;
		}
		#endregion
	#region Protected Members

		#region EntityData
		
		/// <summary>
		/// Holds all column values, the original-key copies and the state, so the entity can
		/// snapshot or restore everything with one Clone or one assignment.
		/// </summary>
		[Serializable, System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		protected internal class BprInstAttributesEntityData : ICloneable
		{
			#region Variables
			[Browsable(false), XmlIgnore]
			public EntityState EntityState { get { return  currentEntityState; } set { currentEntityState = value; } }
			/// <summary>
			/// The default of Added makes a new entity count as a row to insert.
			/// </summary>
			private EntityState currentEntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Added;
			public System.Int32 PngInsId;
			public System.Int32 OriginalPngInsId;
			public System.String AtrId;
			public System.String OriginalAtrId;
			public System.String AtrValue;
			public System.String OriginalAtrValue;
			public System.Byte[] AtrExtendedValue;
			public System.String UsrId;
			public System.Int32 PngId;

			#endregion
			
			#region ICloneable Members

			/// <summary>
			/// Shallow copy: strings and the byte array are shared, which works for reverting
			/// because setters replace values rather than change them in place.
			/// </summary>
			public object Clone()
			{
				BprInstAttributesEntityData _tmp = new BprInstAttributesEntityData();
				_tmp.PngInsId = this.PngInsId;
				_tmp.OriginalPngInsId = this.OriginalPngInsId;
				_tmp.AtrId = this.AtrId;
				_tmp.OriginalAtrId = this.OriginalAtrId;
				_tmp.AtrValue = this.AtrValue;
				_tmp.OriginalAtrValue = this.OriginalAtrValue;
				_tmp.AtrExtendedValue = this.AtrExtendedValue;
				_tmp.UsrId = this.UsrId;
				_tmp.PngId = this.PngId;
				_tmp.EntityState = this.EntityState;
				return _tmp;
			}

			#endregion
		}
		#endregion
		
		/// <summary>
		/// Not serialized, so handlers are lost after a serialization round trip.
		/// </summary>
		[field: NonSerialized]
		public event BprInstAttributesEventHandler ColumnChanging;
		[field: NonSerialized]
		public event BprInstAttributesEventHandler ColumnChanged;

		/// <summary>
		/// The overloads without a value pass null as the event's Value.
		/// </summary>
		public void OnColumnChanging(BprInstAttributesColumn column)
		{
			OnColumnChanging(column, null);
		}		
		
		public void OnColumnChanged(BprInstAttributesColumn column)
		{
			OnColumnChanged(column, null);
		}
		
		public void OnColumnChanging(BprInstAttributesColumn column, object value)
		{
			// Runs before the suppression check, so even silenced changes drop a tracked,
			// non-Added entity from the EntityManager when changed entities are not tracked.
			if (IsEntityTracked && this.EntityState != JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Added && !EntityManager.TrackChangedEntities)
			{
				EntityManager.StopTracking(entityTrackingKey);
			}
			if (SuppressEntityEvents) return;
			BprInstAttributesEventHandler handler = this.ColumnChanging;
			if ( handler != null )
			{
				handler(this,new BprInstAttributesEventArgs(column, value));
			}
		}
		public void OnColumnChanged(BprInstAttributesColumn column, object value)
		{
			if (SuppressEntityEvents) return;
			BprInstAttributesEventHandler handler = this.ColumnChanged;
			if ( handler != null )
			{
				handler(this,new BprInstAttributesEventArgs(column, value));
			}
			// After the handlers run, the parent list is told, unless an edit transaction is open.
			OnEntityChanged();
		}
		#endregion
	}	
}
#endregion

#region BprInstAttributesEventArgs
namespace JALREVIK.BPMSuite.Services.BPService.Entities{
	/// <summary>
	/// Carries the column that changed; setters pass the old value to ColumnChanging and the new
	/// value to ColumnChanged.
	/// </summary>
	public class BprInstAttributesEventArgs : System.EventArgs
	{		
		#region Variables
		
		private BprInstAttributesColumn column;
		private object value;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Value stays null with this constructor.
		/// </summary>
		public BprInstAttributesEventArgs(BprInstAttributesColumn column)
		{
			this.column = column;
		}
		
		public BprInstAttributesEventArgs(BprInstAttributesColumn column, object value)
		{
			this.column = column;
			this.value = value;
		}
		
		#endregion
		
		#region Properties
		
		public BprInstAttributesColumn Column
		{
			get { return this.column;}
		}

		public object Value
		{
			get	{ return this.value; }
		}
		#endregion
	}
}
#endregion

#region BprInstAttributesComparer
namespace JALREVIK.BPMSuite.Services.BPService.Entities{
	public class BprInstAttributesComparer : System.Collections.Generic.IComparer<BprInstAttributes>
	{
		/// <summary>
		/// Column whose property the comparison reads; defaults to PngInsId.
		/// </summary>
		private BprInstAttributesColumn whichComparison;
		
		public BprInstAttributesComparer()
		{ this.whichComparison = BprInstAttributesColumn.PngInsId; }
		
		public BprInstAttributesComparer(BprInstAttributesColumn column)
		{
			this.whichComparison = column;
		}
		
		#region IComparer<BprInstAttributes> Members

		/// <summary>
		/// Equality here means equal on the chosen column only.
		/// </summary>
		public bool Equals(BprInstAttributes a , BprInstAttributes b)
		{
			return Compare(a, b) == 0;	
		}
		
		public int GetHashCode(BprInstAttributes entity)
		{
			return entity.GetHashCode();
		}
		
		public int Compare(BprInstAttributes a, BprInstAttributes b)
		{
			// A new EntityPropertyComparer is built on each call from the enum member's name, so a
			// change to WhichComparison takes effect on the next comparison.
			EntityPropertyComparer comparer = new EntityPropertyComparer(this.whichComparison.ToString());
			return comparer.Compare(a, b);
		}
		
		public BprInstAttributesColumn WhichComparison
		{
			get { return  this.whichComparison; }
			set { this.whichComparison = value; }
		}

		#endregion
	}
}
#endregion

#region BprInstAttributesKey
namespace JALREVIK.BPMSuite.Services.BPService.Entities{
	/// <summary>
	///		Represents the unique identity of a <see cref="BprInstAttributesBase"/> object.
	/// </summary>
	[CLSCompliant(true)]
	[Serializable()]
	public class BprInstAttributesKey : EntityKeyBase {
		/// <summary>
		/// The bound entity; while it is set, each of the three setters writes through to it.
		/// </summary>
		private BprInstAttributesBase _entity;
		private int _pngInsId;
		private string _atrId;
		private string _atrValue;
	
		/// <summary>
		/// Default constructor.
		/// </summary>
		public BprInstAttributesKey() 
		{
		}

		/// <summary>
		/// Constructor that takes a <see cref="BprInstAttributesBase"/> parameter.
		/// </summary>
		/// <param name="entity">Entity object.</param>
		public BprInstAttributesKey(BprInstAttributesBase entity) {
			// Entity is set first, so each assignment below writes the entity's own value back,
			// which the entity setters skip as unchanged.
			Entity = entity;
			if( entity != null ) {
				PngInsId = entity.PngInsId;
				AtrId = entity.AtrId;
				AtrValue = entity.AtrValue;
			}
		}

		/// <summary>
		/// Constructor that takes all primary key values.
		/// </summary>
		/// <param name="pngInsId">PngInsId</param>
		/// <param name="atrId">AtrId</param>
		/// <param name="atrValue">AtrValue</param>
		public BprInstAttributesKey(int pngInsId, string atrId, string atrValue) {
			// Unbound key, so only the fields are set.
			PngInsId = pngInsId;
			AtrId = atrId;
			AtrValue = atrValue;
		}
		
		/// <summary>
		/// This is a reference to the entity object that this key represents.
		/// </summary>
		public BprInstAttributesBase Entity {
			get {
				return _entity;
			}
			set { 
				_entity = value; 
			}
		}
		
		/// <summary>
		/// PngInsId
		/// </summary>
		public int PngInsId {
			get {
				return _pngInsId;
			}
			
			set {
				// When bound, the entity setter in turn sets EntityId.PngInsId; if this key is
				// that EntityId, the inner call pushes the same value back, the entity setter
				// returns on equality, and the chain ends.
				if (Entity != null) {
					Entity.PngInsId = value;
				}
				_pngInsId = value;
			}
		}
		
		/// <summary>
		/// AtrId
		/// </summary>
		public string AtrId {
			get {
				return _atrId;
			}
			
			set {
				if (Entity != null) {
					Entity.AtrId = value;
				}
				_atrId = value;
			}
		}
		
		/// <summary>
		/// AtrValue
		/// </summary>
		public string AtrValue {
			get {
				return _atrValue;
			}
			
			set {
				if (Entity != null) {
					Entity.AtrValue = value;
				}
				_atrValue = value;
			}
		}
		
		/// <summary>
		/// Loads this key from the supplied dictionary.
		/// </summary>
		/// <param name="values">Dictionary of key values.</param>
		public override void Load(IDictionary values)
		{
			if ( values != null )
			{
				// Null entries become 0 for PngInsId and string.Empty for the two string columns,
				// not null.
				PngInsId = ( values["PngInsId"] != null ) ? (System.Int32)EntityUtil.ChangeType(values["PngInsId"], typeof(System.Int32)) : 0;
				AtrId = ( values["AtrId"] != null ) ? (System.String)EntityUtil.ChangeType(values["AtrId"], typeof(System.String)) : string.Empty;
				AtrValue = ( values["AtrValue"] != null ) ? (System.String)EntityUtil.ChangeType(values["AtrValue"], typeof(System.String)) : string.Empty;
			}
		}

		/// <summary>
		/// Returns a dictionary representation of this key.
		/// </summary>
		/// <returns>Dictionary object containing key properties and values.</returns>
		public override IDictionary ToDictionary()
		{
			IDictionary values = new Hashtable();
			values.Add("PngInsId", PngInsId);
			values.Add("AtrId", AtrId);
			// Entry names match Load, so the dictionary can be loaded back into a key.
			values.Add("AtrValue", AtrValue);
			return values;
		}

		/// <summary>
		/// Returns a string representation of this key.
		/// </summary>
		/// <returns>String object containing key properties and values.</returns>
		public override string ToString()
		{
			// Example: 5, "A" and "X" give the lines "PngInsId: 5", "AtrId: A" and "AtrValue: X",
			// each ending in a newline.
			return string.Format("PngInsId: {0}{3}AtrId: {1}{3}AtrValue: {2}{3}", this.PngInsId, this.AtrId, this.AtrValue, Environment.NewLine);
		}
	}
}
#endregion

#region BprInstSubProActivity
namespace JALREVIK.BPMSuite.Services.BPService.Entities{
	/// <summary>
	/// Concrete type over BprInstSubProActivityBase that adds no members.
	/// </summary>
	[CLSCompliant(true)]
	[Serializable()]
	public class BprInstSubProActivity : BprInstSubProActivityBase
	{
		public BprInstSubProActivity() : base() {}
	}
}
#endregion
