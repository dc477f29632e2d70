using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{	
	/// <summary>
	/// Represents a record of the 'dbo.BprState' table.
	/// </summary>
	[Serializable, CLSCompliant(true), DataContract, DataObject]
	public abstract class BprStateBase : 
	    EntityBase, 
	    IBprState,
	    JALREVIK.BPMSuite.Services.BPService.Entities.IEntityId<BprStateKey>,
	    IEntity,
	    System.ICloneable,
	    System.ComponentModel.IEditableObject,
	    System.ComponentModel.IComponent,
	    System.IDisposable,
	    System.ComponentModel.INotifyPropertyChanged
	{
	    /// <summary>
	    /// Initializes a new instance of the <see cref="BprStateBase"/> class.
	    /// </summary>
		public BprStateBase()
		{
		    entityData = new BprStateEntityData();
		    backupData = null;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprState"/> class.
		/// </summary>
		/// <remarks>Required fields are initialized; nullable fields are not.</remarks>
		public BprStateBase(int pngId, int proId, int sttId, int versionId, string sttDescription, byte[] sttDefinition, System.Nullable<int> netId) 
		{	
			this.entityData = new BprStateEntityData();
			this.backupData = null;

			this.PngId = pngId;
			this.ProId = proId;
			this.SttId = sttId;
			this.VersionId = versionId;
			this.SttDescription = sttDescription;
			this.SttDefinition = sttDefinition;
			this.NetId = netId;
		}
		
		/// <summary>
		/// Creates a new <see cref="BprState"/> object with the given values.
		/// </summary>
		/// <returns>A new instance of the <see cref="BprState"/> class.</returns>
		public static BprState CreateBprState(int pngId, int proId, int sttId, int versionId, string sttDescription, byte[] sttDefinition, System.Nullable<int> netId)
		{
			BprState newInstance = new BprState();
			
				newInstance.PngId = pngId;
				newInstance.ProId = proId;
				newInstance.SttId = sttId;
				newInstance.VersionId = versionId;
				newInstance.SttDescription = sttDescription;
				newInstance.SttDefinition = sttDefinition;
				newInstance.NetId = netId;
			
			return newInstance;
		}

		#region Properties

		/// <summary>
		/// Gets or sets the PngId property. mapped from native type 'int'. PK
		/// </summary>
		/// <value>A <see cref="int"/> instance.</value>
		[DataMember]
		[Description("")]
		[Bindable(true)]
		[DataObjectField(true, false, false)]
		virtual public int PngId
		{
			get { return entityData.PngId; }
			
			set
			{
				// Setting the same value returns early, so no events fire and the state does not
				// change. The same rule applies to every setter below.
				if( entityData.PngId == value )
				{
					return;
				}
				
				// The old value is passed to ColumnChanging, and the new value is passed to
				// ColumnChanged further down.
				OnColumnChanging(BprStateColumn.PngId, entityData.PngId);
				
									
				entityData.PngId = value;
				// The key object is kept in step with the primary key column. EntityId creates the
				// key on first use, and that key then writes the value back into this entity,
				// where the equal-value check returns at once.
				this.EntityId.PngId = value;
				
				// While deserializing, values are being restored rather than edited, so the state
				// must not be marked Changed.
				if(!_deserializing)
				{
					// Only Unchanged moves to Changed, so an Added or Deleted state is kept.
					if (this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
					{
						this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed;
					}
				}
				
				
				OnColumnChanged(BprStateColumn.PngId, entityData.PngId);
				OnPropertyChanged("PngId");			
			}
		} // PngId
		
		/// <summary>
		/// Gets or sets the original PngId property. mapped from native type 'int'.
		/// </summary>
		/// <value>A <see cref="int"/> instance.</value>
		/// <remarks>An original value is that value that was retrieved from the database.</remarks>
		[Browsable(false)]
		[DataMember]
		virtual public int OriginalPngId
		{
			get { return entityData.OriginalPngId; }
			set { entityData.OriginalPngId = value;	}
		} //Original PngId
		
		/// <summary>
		/// Gets or sets the ProId property. mapped from native type 'int'. PK
		/// </summary>
		/// <value>A <see cref="int"/> instance.</value>
		[DataMember]
		[Description("")]
		[Bindable(true)]
		[DataObjectField(true, false, false)]
		virtual public int ProId
		{
			get { return entityData.ProId; }
			
			set
			{
				if( entityData.ProId == value )
				{
					return;
				}
				
				OnColumnChanging(BprStateColumn.ProId, entityData.ProId);
				
									
				entityData.ProId = value;
				this.EntityId.ProId = value;
				
				if(!_deserializing)
				{
					if (this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
					{
						this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed;
					}
				}
				
				
				OnColumnChanged(BprStateColumn.ProId, entityData.ProId);
				OnPropertyChanged("ProId");			
			}
		} // ProId
		
		/// <summary>
		/// Gets or sets the original ProId property. mapped from native type 'int'.
		/// </summary>
		/// <value>A <see cref="int"/> instance.</value>
		/// <remarks>An original value is that value that was retrieved from the database.</remarks>
		[Browsable(false)]
		[DataMember]
		virtual public int OriginalProId
		{
			get { return entityData.OriginalProId; }
			set { entityData.OriginalProId = value;	}
		} //Original ProId
		
		/// <summary>
		/// Gets or sets the SttId property. mapped from native type 'int'. PK
		/// </summary>
		/// <value>A <see cref="int"/> instance.</value>
		[DataMember]
		[Description("")]
		[Bindable(true)]
		[DataObjectField(true, false, false)]
		virtual public int SttId
		{
			get { return entityData.SttId; }
			
			set
			{
				if( entityData.SttId == value )
				{
					return;
				}
				
				OnColumnChanging(BprStateColumn.SttId, entityData.SttId);
				
									
				entityData.SttId = value;
				this.EntityId.SttId = value;
				
				if(!_deserializing)
				{
					if (this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
					{
						this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed;
					}
				}
				
				
				OnColumnChanged(BprStateColumn.SttId, entityData.SttId);
				OnPropertyChanged("SttId");			
			}
		} // SttId
		
		/// <summary>
		/// Gets or sets the original SttId property. mapped from native type 'int'.
		/// </summary>
		/// <value>A <see cref="int"/> instance.</value>
		/// <remarks>An original value is that value that was retrieved from the database.</remarks>
		[Browsable(false)]
		[DataMember]
		virtual public int OriginalSttId
		{
			get { return entityData.OriginalSttId; }
			set { entityData.OriginalSttId = value;	}
		} //Original SttId
		
		/// <summary>
		/// Gets or sets the VersionId property. mapped from native type 'int'. PK
		/// </summary>
		/// <value>A <see cref="int"/> instance.</value>
		[DataMember]
		[Description("")]
		[Bindable(true)]
		[DataObjectField(true, false, false)]
		virtual public int VersionId
		{
			get { return entityData.VersionId; }
			
			set
			{
				if( entityData.VersionId == value )
				{
					return;
				}
				
				OnColumnChanging(BprStateColumn.VersionId, entityData.VersionId);
				
									
				entityData.VersionId = value;
				this.EntityId.VersionId = value;
				
				if(!_deserializing)
				{
					if (this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
					{
						this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed;
					}
				}
				
				
				OnColumnChanged(BprStateColumn.VersionId, entityData.VersionId);
				OnPropertyChanged("VersionId");			
			}
		} // VersionId
		
		/// <summary>
		/// Gets or sets the original VersionId property. mapped from native type 'int'.
		/// </summary>
		/// <value>A <see cref="int"/> instance.</value>
		/// <remarks>An original value is that value that was retrieved from the database.</remarks>
		[Browsable(false)]
		[DataMember]
		virtual public int OriginalVersionId
		{
			get { return entityData.OriginalVersionId; }
			set { entityData.OriginalVersionId = value;	}
		} //Original VersionId
		
		/// <summary>
		/// Gets or sets the SttDescription property.
		/// </summary>
		/// <value>A <see cref="string"/> instance.</value>
		[DataMember]
		[Description("")]
		[Bindable(true)]
		[DataObjectField(false, false, false, 40)]
		virtual public string SttDescription
		{
			get { return entityData.SttDescription; }
			
			set
			{
				// The string comparison uses ==, so an equal text in a different string instance
				// also counts as unchanged.
				if( entityData.SttDescription == value )
				{
					return;
				}
				
				OnColumnChanging(BprStateColumn.SttDescription, entityData.SttDescription);
				
									
				entityData.SttDescription = value;
				
				if(!_deserializing)
				{
					if (this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
					{
						this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed;
					}
				}
				
				
				OnColumnChanged(BprStateColumn.SttDescription, entityData.SttDescription);
				OnPropertyChanged("SttDescription");			
			}
		} // SttDescription
		/// <summary>
		/// Gets or sets the SttDefinition property.
		/// </summary>
		/// <value>A <see cref="byte[]"/> instance.</value>
		[DataMember]
		[Description("")]
		[Bindable(true)]
		[DataObjectField(false, false, false)]
		virtual public byte[] SttDefinition
		{
			get { return entityData.SttDefinition; }
			
			set
			{
				// For the byte array this compares references, so giving a new array with the same
				// bytes still counts as a change.
				if( entityData.SttDefinition == value )
				{
					return;
				}
				
				OnColumnChanging(BprStateColumn.SttDefinition, entityData.SttDefinition);
				
									
				entityData.SttDefinition = value;
				
				if(!_deserializing)
				{
					if (this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
					{
						this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed;
					}
				}
				
				
				OnColumnChanged(BprStateColumn.SttDefinition, entityData.SttDefinition);
				OnPropertyChanged("SttDefinition");			
			}
		} // SttDefinition
		/// <summary>
		/// Gets or sets the NetId property. mapped from native type 'int'.
		/// </summary>
		/// <value>A <see cref="int"/> instance.</value>
		[DataMember]
		[XmlElement(IsNullable=true)]
		[Description("")]
		[Bindable(true)]
		[DataObjectField(false, false, true)]
		virtual public System.Nullable<int> NetId
		{
			get { return entityData.NetId; }
			
			set
			{
				if(entityData.NetId == value)
				{
					return;
				}
				
				OnColumnChanging(BprStateColumn.NetId, entityData.NetId);
				
									
				entityData.NetId = value;
				
				if(!_deserializing)
				{
					if (this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
					{
						this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed;
					}
				}
				
				
				OnColumnChanged(BprStateColumn.NetId, entityData.NetId);
				OnPropertyChanged("NetId");			
			}
		} // NetId
		#endregion Properties
		
		#region Source Foreign Key Property
		#endregion
		
		/// <summary>
		/// Adds Validation Rules that are used by Validate() and the IsValid property.
		/// </summary>
		/// <remarks>This method is here to make it easier to know if the rules have been added
		/// yet since the rules are added on-the-fly as they are requested. You can override this method
		/// to add custom validation rules.</remarks>
		protected override void AddValidationRules()
		{
		    // The data class starts SttDescription at an empty string, so NotNull passes for a new
		    // entity that never had a value set; only an explicit null fails this rule.
		    this.ValidationRules.AddRule(JALREVIK.BPMSuite.Services.BPService.Entities.Validation.CommonRules.NotNull, new JALREVIK.BPMSuite.Services.BPService.Entities.Validation.ValidationRuleArgs("SttDescription", "Stt Description"));
		    // The limit of 40 matches the length given in the DataObjectField attribute on
		    // SttDescription.
		    this.ValidationRules.AddRule(JALREVIK.BPMSuite.Services.BPService.Entities.Validation.CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("SttDescription", "Stt Description", 40));
		    this.ValidationRules.AddRule(JALREVIK.BPMSuite.Services.BPService.Entities.Validation.CommonRules.NotNull, new JALREVIK.BPMSuite.Services.BPService.Entities.Validation.ValidationRuleArgs("SttDefinition", "Stt Definition"));
		}
		
		/// <summary>
		/// Gets the name of the table that this class represents.
		/// </summary>
		/// <value>Returns a string that is the name of the database table.</value>
		/// <remarks>This property is used for dynamically constructing queries as well as returning
		/// strongly typed collections such as <see cref="BprStateCollection"/>.</remarks>
		[Browsable(false), XmlIgnore()]
		public override string TableName
		{
			get
			{
				return "BprState";
			}
		}
		
		/// <summary>
		/// Gets the table columns.
		/// </summary>
		/// <value>The table columns.</value>
		[Browsable(false), XmlIgnore()]
		public override string[] TableColumns
		{
			get
			{
				// The order and spelling of these names should match the BprStateColumn members
				// and the properties, since names are used to look up properties.
				string[] columns = {
	 "PngId"
	, "ProId"
	, "SttId"
	, "VersionId"
	, "SttDescription"
	, "SttDefinition"
	, "NetId"
};
				return columns;
			}
		}
		
		#region EntityEvents

        /// <summary>
        /// Represents the method that handles the <see cref="CancelAddNew"/> event.
        /// </summary>
        public delegate void CancelAddNewEventHandler(object sender, System.EventArgs e);
        
        /// <summary>
        /// Occurs when a CancelAddNew event is fired.
        /// </summary> 
        [field:NonSerialized()]
        public event CancelAddNewEventHandler CancelAddNew;		
		
		/// <summary>
		/// Fires the <see cref="CancelAddNew"/> event for the Entity.
		/// </summary>
		public void OnCancelAddNew()
		{
			if (!this.SuppressEntityEvents)
			{
				CancelAddNewEventHandler handler = CancelAddNew;
				if (handler != null) handler(this, System.EventArgs.Empty);
			}
		}


        #endregion








		#region IEditableObject Members

		void System.ComponentModel.IEditableObject.BeginEdit()
		{
			if (!inTxn)
			{
				// The snapshot is taken only on the first BeginEdit. Nested calls keep the first
				// backup, so CancelEdit rolls back to the state before the outermost edit.
				backupData = ((ICloneable)this.entityData).Clone()
					as BprStateEntityData;
					
				inTxn = true;
			}
		}

		void System.ComponentModel.IEditableObject.CancelEdit()
		{
			if (this.inTxn)
			{
				// This restores the whole data object, including EntityState, so a cancelled edit
				// also undoes any state change made during the edit.
				this.entityData = backupData;
				backupData = null;
				this.inTxn = false;
				
				// A row that was added through binding and then cancelled is taken out of its
				// collection again.
				if (this.bindingIsNew && (parentCollection != null))
				{
					parentCollection.Remove((BprState)this);
				}
			}
		}

		void System.ComponentModel.IEditableObject.EndEdit()
		{
			if (inTxn)
			{
				backupData = null;
				
				// IsDirty comes from the base class. If nothing is dirty, the state is left as it
				// was.
				if (base.IsDirty)
				{
                    if (this.bindingIsNew)
                    {
				        // A new row coming from binding becomes Added here rather than Changed.
				        this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Added;
                        this.bindingIsNew = false;
  				    }
				    else
				    {
				        // Onlyy set it if it's unchanged, otherwise we will loose state.
				        if (this.EntityState == JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Unchanged)
				        {
					        this.EntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Changed;
				        }
				    }
				}

				// This is cleared even when nothing changed, so a later CancelEdit no longer
				// removes the row from its collection.
				this.bindingIsNew = false;

				this.inTxn = false;
			}
		}
		
		#endregion
			
		#region Parent Composite Object Helper

		/// <summary>
		/// Gets or sets the parent collection for this Entity.
		/// </summary>
		/// <value>The parent collection or null if there is not one.</value>
		/// <remarks>This property is exposed as an Object type to prevent a circular reference in the code generation.</remarks>
		[XmlIgnore()]
		[Browsable(false)]
		public override object ParentCollection
		{
			get { return parentCollection; }
			// Anything that is not a TList<BprState> is stored as null, without an error.
			set { parentCollection = value as TList<BprState>; }
		}

		/// <summary>
		/// Notifies the parent collection (if applicable) of changes to a property or field.
		/// </summary>
		void OnEntityChanged()
		{
			// Notifications are held back during an edit transaction, so the collection does not
			// see each intermediate change.
			if (!this.SuppressEntityEvents && !inTxn &&  this.parentCollection != null)
			{
				this.parentCollection.EntityChanged(this as BprState);
			}
		}
		
		#endregion
		
		/// <summary>
		/// Makes a copy of this object.
		/// </summary>
		/// <returns>A copy of the Entity.</returns>
		public virtual BprState Copy()
		{
            BprState copy = new BprState();
			// Events are turned off so that copying does not fire column events or notify a
			// collection. The copy has no parent collection.
			copy.SuppressEntityEvents = true;
				// The key setters also create and fill the copy's EntityId.
				copy.PngId = this.PngId;
				copy.OriginalPngId = this.OriginalPngId;
				copy.ProId = this.ProId;
				copy.OriginalProId = this.OriginalProId;
				copy.SttId = this.SttId;
				copy.OriginalSttId = this.OriginalSttId;
				copy.VersionId = this.VersionId;
				copy.OriginalVersionId = this.OriginalVersionId;
				copy.SttDescription = this.SttDescription;
				// The byte array is shared and not cloned, so changing its contents affects both
				// objects. DeepCopy should be used when a separate copy is needed.
				copy.SttDefinition = this.SttDefinition;
				copy.NetId = this.NetId;
			
			// The state is copied last because the setters above can change it to Changed.
			copy.EntityState = this.EntityState;
			copy.SuppressEntityEvents = false;

			return copy;
		}
		
		/// <summary>
		/// Clone creates a Clone of the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A clone of the current <see cref="Object"/>.</returns>
		public object Clone()
		{
            return Copy();
		} //Clone
		
		 /// <summary>
		/// Clone creates a Clone of input Object. NOTE: The Object must implement ICloneable in order to work properly.
		/// </summary>
		/// <returns>A clone of the object.</returns>
		/// <exception cref="System.NotSupportedException">Thrown if the object cannot be cloned.</exception>
		public static object MakeCopyOf(object x)
		{
			if (x == null) return null;
			if (x is ICloneable) return ((ICloneable)x).Clone();
			throw new NotSupportedException("Object Does Not Implement the ICloneable Interface.");
		} //MakeCopyOf

		/// <summary>
		/// DeepCopy Performs a Full Deep Copy of the object.
		/// </summary>
		/// <returns>A deep copy of the current <see cref="Object"/>.</returns>
		public virtual BprState DeepCopy()
		{
			return EntityHelper.Clone<BprState>(this as BprState);
		}

		#region IPersistable members

		/// <summary>
		/// Cancels changes made to the object.
		/// </summary>
		public override void CancelChanges()
		{
			((System.ComponentModel.IEditableObject)this).CancelEdit();
			if (_originalData != null)
			{
				// Cancelling restores a clone, so that later edits do not change the saved
				// original.
				entityData = _originalData.Clone() as BprStateEntityData;
			}
		}
		
		/// <summary>
		/// Accepts changes made to the object. The original data is updated with the current data.
		/// </summary>
		public override void AcceptChanges()
		{
			base.AcceptChanges();
			this._originalData = null;
			// A clone is stored, so edits made after accepting do not leak into the original
			// snapshot.
			this._originalData = entityData.Clone() as BprStateEntityData;
		}
		
		#endregion

        #region IsPropertyChanged methods
        /// <summary>
        /// Determines whether the specified column value has changed.
        /// </summary>
        public bool IsPropertyChanged(JALREVIK.BPMSuite.Services.BPService.Entities.BprStateColumn column)
        {
            switch (column)
            {
				case BprStateColumn.PngId:
                    // _originalData is set only by AcceptChanges, so calling this before any
                    // AcceptChanges throws a NullReferenceException. HasDataChanged has the same
                    // requirement.
                    return entityData.PngId != _originalData.PngId;
				case BprStateColumn.ProId:
                    return entityData.ProId != _originalData.ProId;
				case BprStateColumn.SttId:
                    return entityData.SttId != _originalData.SttId;
				case BprStateColumn.VersionId:
                    return entityData.VersionId != _originalData.VersionId;
				case BprStateColumn.SttDescription:
                    return entityData.SttDescription != _originalData.SttDescription;
				case BprStateColumn.SttDefinition:
                    // This compares references, so a new array with the same bytes counts as
                    // changed.
                    return entityData.SttDefinition != _originalData.SttDefinition;
				case BprStateColumn.NetId:
                    return entityData.NetId != _originalData.NetId;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the data in the current entity has been modified since it was loaded.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the data has changed; otherwise, <c>false</c>.
        /// </returns>
        public bool HasDataChanged()
        {
            bool dataChanged = false;

			// dataChanged is never set, so the method returns true at the first column that
			// differs and false if no column differs.
			if (!dataChanged && entityData.PngId != _originalData.PngId) return true;
			if (!dataChanged && entityData.ProId != _originalData.ProId) return true;
			if (!dataChanged && entityData.SttId != _originalData.SttId) return true;
			if (!dataChanged && entityData.VersionId != _originalData.VersionId) return true;
			if (!dataChanged && entityData.SttDescription != _originalData.SttDescription) return true;
			if (!dataChanged && entityData.SttDefinition != _originalData.SttDefinition) return true;
			if (!dataChanged && entityData.NetId != _originalData.NetId) return true;

            return dataChanged;
        }
        #endregion 
		
		#region Equals Methods

        /// <summary>
        /// Determines if the object passed is equal to the current instance.
        /// </summary>
		public override bool Equals(object Object1)
		{
			if(!(Object1 is BprStateBase)) return false;

			return Equals(this, (BprStateBase) Object1);
		}
		
		/// <summary>
		/// Returns a non-unique hash for the current instance.
		/// </summary>
		public override int GetHashCode()
		{
			// The columns are combined with XOR. Because of that, two records whose values are the
			// same but spread across columns differently, for example PngId 1 and ProId 2 against
			// PngId 2 and ProId 1, get the same hash.
			return
	PngId.GetHashCode() ^
	ProId.GetHashCode() ^
	SttId.GetHashCode() ^
	VersionId.GetHashCode() ^
	(SttDescription == null ? String.Empty : SttDescription).GetHashCode() ^
	(SttDefinition == null ? 0 : SttDefinition.GetHashCode()) ^
	(!NetId.HasValue ? String.Empty : NetId.ToString()).GetHashCode();
		}
		
        /// <summary>
        /// Determines whether the specified <see cref="BprStateBase"/> is equal to this instance.
        /// </summary>
		public virtual bool Equals(BprStateBase toObject)
		{
			if(toObject == null) return false;

			return Equals(this, toObject);
		}

        /// <summary>
        /// Determines whether the specified <see cref="BprStateBase"/> instances are considered equal.
        /// </summary>
        /// <param name="Object1">The first <see cref="BprStateBase"/> to compare.</param>
        /// <param name="Object2">The second <see cref="BprStateBase"/> to compare.</param>
		public static bool Equals(BprStateBase Object1, BprStateBase Object2)
		{
			// both are null
			if (Object1 == null && Object2 == null) return true;
                      	
			// one or the other is null, but not both
			if (Object1 == null ^ Object2 == null) return false;
                      	
			bool Equal = true;	// assume by default that they are equal
        
			// Every column is checked, even after a difference is found, and EntityState is not
			// compared.
			if(Object1.PngId != Object2.PngId) Equal = false;
			if(Object1.ProId != Object2.ProId) Equal = false;
			if(Object1.SttId != Object2.SttId) Equal = false;
			if(Object1.VersionId != Object2.VersionId) Equal = false;
			if(Object1.SttDescription != Object2.SttDescription) Equal = false;
			// The arrays are compared by reference, so two records with the same bytes in
			// different arrays are not equal.
			if(Object1.SttDefinition != Object2.SttDefinition) Equal = false;
			// Two nulls count as equal, and a null never equals a value.
			if ((Object1.NetId.HasValue && Object2.NetId.HasValue &&
			    Object1.NetId.Value != Object2.NetId.Value) || 
			    !Object1.NetId.HasValue != !Object2.NetId.HasValue) Equal = false;

			return Equal;
		}
		
		#endregion
		
        #region ISite Members

		/// <summary>
		/// Site
		/// </summary>
        [Browsable(false), XmlIgnore(), SoapIgnore()]
        public System.ComponentModel.ISite Site
        {
            get { return this._site; }
            set { this._site = value; }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Occurs when the component is disposed by a call to the <see cref="M:System.ComponentModel.Component.Dispose"></see> method.
        /// </summary>
		[field:NonSerialized()]
		public event EventHandler Disposed;

		/// <summary>
        /// Releases all resources used by the component.		
        /// </summary>
        public virtual void Dispose()
		{
            // The link to the collection is dropped before the Disposed event, so handlers run
            // after the entity has already left its collection.
            parentCollection = null;
            
            this.Dispose(true);            
            GC.SuppressFinalize(this);
		}		
		
	    /// <summary>
	    /// Releases unmanaged and - optionally - managed resources
	    /// </summary>
	    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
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
								
		#region Static Methods
		#endregion
		#region EntityId Property

		/// <summary>
		/// Gets or sets the EntityId for the current Entity.
		/// </summary>
		/// <value>An <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprStateKey" /> instance that represents the 
		/// entity's identifier value.</value>
		/// <remarks>An entity id is an object that represents the unique identifier for 
		/// the Entity.</remarks>
		[XmlIgnore()]
		virtual public BprStateKey EntityId
		{
		    get
			{
				// The key is created on first access from the values current at that time. The
				// setters keep it in step afterwards.
				if (_entityId == null)
				{
					_entityId = new BprStateKey(this);
				}
				
				return _entityId;
			}
			
			set
			{			
				if (value != null)
				{
					// The new key is attached to this entity, so that setting the key's values
					// also updates the entity.
					value.Entity = this;
				}
				
				_entityId = value;
			}
		}
		
		#endregion
		#region IEntity Interface Properties
		
		#endregion // IEntity
	
		#region IEntityPersistent Interface Properties

        /// <summary>
		/// The current edit state of the Entity. 
		/// </summary>
		[Browsable(false), XmlIgnore()]
		public override JALREVIK.BPMSuite.Services.BPService.Entities.EntityState EntityState
		{
			// The state lives inside entityData, so swapping the data (CancelEdit, CancelChanges)
			// also swaps the state.
			get { return entityData.EntityState; }
			set { entityData.EntityState = value;	}
		} // EntityState
		
        /// <summary>
        /// Used for entity tracking in the EntityManager.
        /// </summary>
        [XmlIgnore()]
        public override string EntityTrackingKey
        {                
            get 
            {
                // The key is built once and cached; later key changes do not rebuild it. For
                // example, 1,2,3,4 gives "BprState|1|2|3|4".
                if (this.entityTrackingKey == null)
                {
                    this.entityTrackingKey = new StringBuilder("BprState")
                        .Append("|").Append( this.PngId.ToString() )
                        .Append("|").Append( this.ProId.ToString() )
                        .Append("|").Append( this.SttId.ToString() )
                        .Append("|").Append( this.VersionId.ToString() ).ToString();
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
        } // EntityTrackingKey
        
		#endregion // IEntityMapping Members

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
		public override string ToString()
		{
			// {8} is the runtime type name, and {7} is the newline placed before each field. The
			// byte array is printed through its type name, not its contents.
			return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{8}{7}- PngId: {0}{7}- ProId: {1}{7}- SttId: {2}{7}- VersionId: {3}{7}- SttDescription: {4}{7}- SttDefinition: {5}{7}- NetId: {6}{7}", this.PngId, this.ProId, this.SttId, this.VersionId, this.SttDescription, this.SttDefinition, (!NetId.HasValue ? String.Empty : NetId.ToString()), System.Environment.NewLine, this.GetType());
		}

		#region Data Properties
		#endregion Data Properties
		
		#region Deserialization Constructor / Callback
	
		/// <summary>
		/// Called by the binary deserializer before the object is deserialized.
		/// </summary>
		[System.Runtime.Serialization.OnDeserializing]
		private void Initialize_BeforeDeserializing(StreamingContext context)
		{
			// The flag stays set until Initialize_Deserialized runs, so setters used while
			// deserializing leave EntityState alone.
			_deserializing = true;
			
			// Fresh data holds the defaults (empty string, empty array) for members that are not
			// present in the stream.
			entityData = new BprStateEntityData();
		    backupData = null;
		    
			// add the rules
			this.AddValidationRules();
		}

		/// <summary>
		/// Called by the binary deserializer after deserialization has completed.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		private void Initialize_Deserialized(StreamingContext context)
		{
			_deserializing = false;
		}

		#endregion Deserialization Constructor / Callback
		
		#region Source Foreign Key Property

		#endregion

		#region Events
		
		/// <summary>
		/// Occurs when a column value is changing.
		/// </summary>
		[field:NonSerialized()]
		public event BprStateEventHandler ColumnChanging;
		
		/// <summary>
		/// Occurs when a column value has changed.
		/// </summary>
		[field:NonSerialized()]		
		public event BprStateEventHandler ColumnChanged;

        /// <summary>
        /// Raises the <see cref="ColumnChanging"/> event.
        /// </summary>
        /// <param name="column">The <see cref="BprStateColumn"/> for this event.</param>
		public void OnColumnChanging(JALREVIK.BPMSuite.Services.BPService.Entities.BprStateColumn column)
		{
			// With this overload the event value is null.
			OnColumnChanging(column, null);
		}
		
        /// <summary>
        /// Raises the <see cref="ColumnChanged"/> event.
        /// </summary>
        /// <param name="column">The <see cref="BprStateColumn"/> for this event.</param>
		public void OnColumnChanged(JALREVIK.BPMSuite.Services.BPService.Entities.BprStateColumn column)
		{
			OnColumnChanged(column, null);
		}
		
		/// <summary>
		/// Raises the ColumnChanging event.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="value">The value.</param>
		public void OnColumnChanging(JALREVIK.BPMSuite.Services.BPService.Entities.BprStateColumn column, object value)
		{
			// If we are being edited and the Entity isn't added or marked deleted
			if (this.IsEntityTracked &&
				this.EntityState != JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Added && 
				!JALREVIK.BPMSuite.Services.BPService.Entities.EntityManager.TrackChangedEntities)
			{
				// change the key
				JALREVIK.BPMSuite.Services.BPService.Entities.EntityManager.StopTracking(entityTrackingKey);
			}
		
			// The tracking step above still runs while events are suppressed; only the event
			// itself is skipped.
			if (!this.SuppressEntityEvents)
			{
				BprStateEventHandler handler = ColumnChanging;
				if (handler != null) handler(this, new BprStateEventArgs(column, value));
			}
		}
		
		/// <summary>
		/// Raises the ColumnChanged event.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="value">The value.</param>
		public void OnColumnChanged(JALREVIK.BPMSuite.Services.BPService.Entities.BprStateColumn column, object value)
		{
			if (!this.SuppressEntityEvents)
			{
				BprStateEventHandler handler = ColumnChanged;
				if (handler != null) handler(this, new BprStateEventArgs(column, value));

				// Runs only when events are not suppressed, so Copy does not notify a collection.
				OnEntityChanged();
			}
		}
		#endregion Events
		
		#region Entity Data
		
		#region BprStateEntityData class

		/// <summary>
		/// This class is used internally to initialize entity property values
		/// in the event the entity is non-nullable in the database. In this class
		/// you will find all the entity properties are defined with their appropriate
		/// initialized value.
		/// </summary>
		/// <remarks>
		/// This class also serves the purpose of being one area to look when a property's default
		/// value is required. Also when a deserialization occurs this entity ensures that
		/// requried values are set even when they are not returned from a web service call,
		/// since they are not serialized across the wire.
		/// </remarks>
		[Serializable]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal class BprStateEntityData : System.ICloneable
		{
			#region Constructors
			
			/// <summary>
			/// Initializes a new instance of the BprStateEntityData class.
			/// </summary>
            public BprStateEntityData()
            {
				this.PngId = 0;
				this.OriginalPngId = 0;
				this.ProId = 0;
				this.OriginalProId = 0;
				this.SttId = 0;
				this.OriginalSttId = 0;
				this.VersionId = 0;
				this.OriginalVersionId = 0;
				this.SttDescription = string.Empty;
				// Starts as an empty array rather than null, so the NotNull rule passes for a new
				// entity.
				this.SttDefinition = new byte[0];
            }
			#endregion Constructors					
            
            #region ICloneable Members
            
            /// <summary>
            /// Creates a new <see cref="BprStateEntityData"/> object that is a copy of the current instance.
            /// </summary>
            /// <returns>A new <see cref="BprStateEntityData"/> object that is a copy of this instance.</returns>
            public object Clone()
            {
                BprStateEntityData _tmp = new BprStateEntityData();
				_tmp.PngId = this.PngId;
				_tmp.OriginalPngId = this.OriginalPngId;
				_tmp.ProId = this.ProId;
				_tmp.OriginalProId = this.OriginalProId;
				_tmp.SttId = this.SttId;
				_tmp.OriginalSttId = this.OriginalSttId;
				_tmp.VersionId = this.VersionId;
				_tmp.OriginalVersionId = this.OriginalVersionId;
				_tmp.SttDescription = this.SttDescription;
				// The array is shared and not cloned, so the backup and original snapshots alias
				// the current bytes.
				_tmp.SttDefinition = this.SttDefinition;
				_tmp.NetId = this.NetId;
				_tmp.EntityState = this.EntityState;
				return _tmp;
            }
            
            #endregion ICloneable
			
			#region Data Properties			
			
			/// <summary>The current edit state of the Entity. Not a tracked database field.</summary>
			/// <value>The current edit state of the Entity.</value>
			[Browsable(false), XmlIgnore()]
			public EntityState EntityState
			{
				get { return currentEntityState; }
				set { currentEntityState = value;	}
			}
			
			/// <summary>
			/// New data starts as Added, so a newly built entity counts as not yet stored until its
			/// state is set.
			/// </summary>
			private EntityState currentEntityState = JALREVIK.BPMSuite.Services.BPService.Entities.EntityState.Added;

			/// <summary>
			///  PngId
			/// </summary>
			public int PngId;		
						
			/// <summary>Provides access to the original value as it was retrieved from the database</summary>
			public int OriginalPngId;			
			/// <summary>
			///  ProId
			/// </summary>
			public int ProId;		
						
			/// <summary>Provides access to the original value as it was retrieved from the database</summary>
			public int OriginalProId;			
			/// <summary>
			///  SttId
			/// </summary>
			public int SttId;		
						
			/// <summary>Provides access to the original value as it was retrieved from the database</summary>
			public int OriginalSttId;			
			/// <summary>
			///  VersionId
			/// </summary>
			public int VersionId;		
						
			/// <summary>Provides access to the original value as it was retrieved from the database</summary>
			public int OriginalVersionId;			
			/// <summary>
			///  SttDescription
			/// </summary>
			public string SttDescription;		
						
			/// <summary>
			///  SttDefinition
			/// </summary>
			public byte[] SttDefinition;		
						
			/// <summary>
			///  NetId
			/// </summary>
			public System.Nullable<int> NetId;		
			#endregion Data Properties		
		}	//BprStateEntityData
		
		#endregion
		
		#endregion Entity Data

		#region Private Instance Fields
		
		private BprStateEntityData entityData;
		/// <summary>
		/// Stays null until AcceptChanges runs, and IsPropertyChanged and HasDataChanged need it to
		/// be set.
		/// </summary>
		private BprStateEntityData _originalData;
		
		private BprStateEntityData backupData;
		
		private string entityTrackingKey;
		
		/// <summary>
		/// Not serialized, so a deserialized entity has no parent collection.
		/// </summary>
		[NonSerialized]
		private TList<BprState> parentCollection;
		
		private bool inTxn;
		
		private System.ComponentModel.ISite _site;
		
		#endregion

		#region Custom Properties
		
		private BprStateKey _entityId;
		private bool _deserializing = false; // used only for deserialization bootstrap.
		
		#endregion
	}
	

}
