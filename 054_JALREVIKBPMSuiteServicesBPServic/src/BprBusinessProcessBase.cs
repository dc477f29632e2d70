#region Using Directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Data;
using System.Xml.Serialization;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;

#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	///		<para>Represents a row of data in the underlying database table BprBusinessProcess.</para>
	///	</summary>
	/// <remarks>
	///	<para>This type represents a single row of data in the 'BprBusinessProcess' table.</para>
	/// <para> <b>IMPORTANT:</b> Changing the name of a property or private member variable can and will have odd consequences.</para>
	/// <para>If you need to customize any aspect of any property inherited or overridden from <see cref="EntityBase"/> or <see cref="EntityBase"/>,
	/// do not change it here. Override it in <see cref="BprBusinessProcess"/> instead. That is your custom class. </para>
	/// </remarks>
	[Serializable, DataObject]
	[System.CLSCompliant(true)]
	[DataContract]
	public abstract class BprBusinessProcessBase : EntityBase, IBprBusinessProcess, System.ComponentModel.IEditableObject, System.ICloneable, IEntityId<BprBusinessProcessKey>, System.ComponentModel.IComponent, System.ComponentModel.INotifyPropertyChanged
	{	
		#region Variable Declarations

		/// <summary>
		/// Holds the live field values; every property getter and setter reads or writes this
		/// instance, so replacing it swaps all values at once.
		/// </summary>
		private BprBusinessProcessEntityData entityData;
		/// <summary>
		/// Snapshot taken by AcceptChanges; the change checks compare against it, so they throw a
		/// null reference until AcceptChanges has run once.
		/// </summary>
		private BprBusinessProcessEntityData _originalData;
		/// <summary>
		/// Holds the values captured by BeginEdit so CancelEdit can restore them; it is null
		/// outside an edit.
		/// </summary>
		private BprBusinessProcessEntityData backupData;

		private string entityTrackingKey;

		/// <summary>
		/// Excluded from serialization, so a deserialized instance has no parent collection and
		/// raises no collection change notifications.
		/// </summary>
		[NonSerialized]
		private TList<BprBusinessProcess> parentCollection;
		/// <summary>
		/// True between BeginEdit and EndEdit or CancelEdit; while set, OnEntityChanged does not
		/// notify the parent collection.
		/// </summary>
		private bool inTxn;

		private BprBusinessProcessKey _entityId;
		/// <summary>
		/// Set only by the deserialization callbacks so that property setters run during
		/// deserialization do not mark the entity as Changed.
		/// </summary>
		private bool _deserializing;

		#endregion

		#region Property accessors
        /// <summary>
        ///		Determines if the <see cref="BprBusinessProcess"/> instance
        ///		has been modified from its original state.
        /// </summary>
        /// <returns>True if the instance has been modified and 
        /// false if it is still in its original state.</returns>
        /// <remarks>
        ///		The returned value indicates whether any properties on this
        ///		instance have been modified from their original values.
        /// </remarks>
        public override bool IsDirty
        {
            get
            {
                // Any state other than Unchanged counts as dirty, including Added and Deleted,
                // even when no field value differs.
                return (this.EntityState != EntityState.Unchanged);
            }
        }
        
        #region PngId	
		/// <summary>
		///		PngId
		/// </summary>
		[DescriptionAttribute("")]
		[BindableAttribute(BindableSupport.Yes)]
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
					return; // no change
				}
				
				// Changing is raised with the old value and Changed with the new one, so handlers
				// can see both sides of the update.
				this.OnColumnChanging(BprBusinessProcessColumn.PngId, entityData.PngId);
				entityData.PngId = value;
				// Keeps the composite key in step with the field. The key's own setter writes back
				// to this property, and the equality check at the top stops that from recursing.
				this.EntityId.PngId = value;
				
				// An entity already Added or Deleted keeps that state; only Unchanged moves to
				// Changed.
				if (!_deserializing)
                {
                    if (this.EntityState == EntityState.Unchanged)
                    {
                        this.EntityState = EntityState.Changed;
                    }
                }
				
				this.OnColumnChanged(BprBusinessProcessColumn.PngId, entityData.PngId);
				this.OnPropertyChanged("PngId");
			}
		}
		
		/// <summary>
		/// This property allows you to get the initial value of the related database field
		/// when the <see cref="BprBusinessProcess"/> instance was loaded from the database source.
		///
		/// This property can be helpful in situations where you are doing an Update and need
		/// to do advanced concurrency handling, such as checking to see if the a price has changed
		/// between the time it was loaded and the time you are attempting to update the record.
		/// When you load an <see cref="BprBusinessProcess"/> instance, that instance is considered
		/// to be in an "Unchanged" state and all of the properties will be synchronized with the underlying
		/// database. At this point if if you retrieve the "original value" it will have a value identical
		/// to the current value. When you modify a property of the instance, the original value remains
		/// unchanged however it is now considered to be different from the current value. Now, if you wish
		/// to submit this change directly to the database, you may still do so using a
		/// <see cref="EntityProviderBase.Save(IEntity)"/>, and the <see cref="IBprBusinessProcess"/> instance will attempt to issue
		/// an UPDATE statement against the database, overwriting what was there before. Depending on your
		/// business rules, you may wish to investigate the changed value of the property and check
		/// to see if it differs from the original value. If they are different, it means that someone
		/// has changed the value since you first loaded the object, and thus you may wish to use a new transaction.
		/// </summary>
		[Browsable(false)]
		[DataMember]
		public virtual System.Int32 OriginalPngId
		{
			get { return entityData.OriginalPngId; }
			set { entityData.OriginalPngId = value; }
		}
		#endregion
		
		#region VersionId	
		/// <summary>
		///		VersionId
		/// </summary>
		[DescriptionAttribute("")]
		[BindableAttribute(BindableSupport.Yes)]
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
					return; // no change
				}
				
				this.OnColumnChanging(BprBusinessProcessColumn.VersionId, entityData.VersionId);
				entityData.VersionId = value;
				// Keeps the composite key in step; the equality check above ends the write-back
				// from the key setter.
				this.EntityId.VersionId = value;
				
				if (!_deserializing)
                {
                    if (this.EntityState == EntityState.Unchanged)
                    {
                        this.EntityState = EntityState.Changed;
                    }
                }
				
				this.OnColumnChanged(BprBusinessProcessColumn.VersionId, entityData.VersionId);
				this.OnPropertyChanged("VersionId");
			}
		}
		
		/// <summary>
		/// This property allows you to get the initial value of the related database field
		/// when the <see cref="BprBusinessProcess"/> instance was loaded from the database source.
		///
		/// This property can be helpful in situations where you are doing an Update and need
		/// to do advanced concurrency handling, such as checking to see if the a price has changed
		/// between the time it was loaded and the time you are attempting to update the record.
		/// When you load an <see cref="BprBusinessProcess"/> instance, that instance is considered
		/// to be in an "Unchanged" state and all of the properties will be synchronized with the underlying
		/// database. At this point if if you retrieve the "original value" it will have a value identical
		/// to the current value. When you modify a property of the instance, the original value remains
		/// unchanged however it is now considered to be different from the current value. Now, if you wish
		/// to submit this change directly to the database, you may still do so using a
		/// <see cref="EntityProviderBase.Save(IEntity)"/>, and the <see cref="IBprBusinessProcess"/> instance will attempt to issue
		/// an UPDATE statement against the database, overwriting what was there before. Depending on your
		/// business rules, you may wish to investigate the changed value of the property and check
		/// to see if it differs from the original value. If they are different, it means that someone
		/// has changed the value since you first loaded the object, and thus you may wish to use a new transaction.
		/// </summary>
		[Browsable(false)]
		[DataMember]
		public virtual System.Int32 OriginalVersionId
		{
			get { return entityData.OriginalVersionId; }
			set { entityData.OriginalVersionId = value; }
		}
		#endregion
		
		#region PngDescription	
		/// <summary>
		///		PngDescription
		/// </summary>
		[DescriptionAttribute("")]
		[BindableAttribute(BindableSupport.Yes)]
		[DataObjectField(false, false, false, 250)]
		[DataMember]
		public virtual System.String PngDescription
		{
			get
			{
				return entityData.PngDescription; 
			}
			
			set
			{
				// Uses string equality, so setting an equal string that is a different instance is
				// treated as no change.
				if (entityData.PngDescription == value)
				{
					return; // no change
				}
				
				this.OnColumnChanging(BprBusinessProcessColumn.PngDescription, entityData.PngDescription);
				entityData.PngDescription = value;
				
				if (!_deserializing)
                {
                    if (this.EntityState == EntityState.Unchanged)
                    {
                        this.EntityState = EntityState.Changed;
                    }
                }
				
				this.OnColumnChanged(BprBusinessProcessColumn.PngDescription, entityData.PngDescription);
				this.OnPropertyChanged("PngDescription");
			}
		}
		#endregion
		
		#region PngDefinition	
		/// <summary>
		///		PngDefinition
		/// </summary>
		[DescriptionAttribute("")]
		[BindableAttribute(BindableSupport.Yes)]
		[DataObjectField(false, false, false)]
		[DataMember]
		public virtual System.Byte[] PngDefinition
		{
			get
			{
				return entityData.PngDefinition; 
			}
			
			set
			{
				// Arrays are compared by reference, so a new array with the same bytes still
				// counts as a change, and editing the stored array in place raises nothing.
				if (entityData.PngDefinition == value)
				{
					return; // no change
				}
				
				this.OnColumnChanging(BprBusinessProcessColumn.PngDefinition, entityData.PngDefinition);
				entityData.PngDefinition = value;
				
				if (!_deserializing)
                {
                    if (this.EntityState == EntityState.Unchanged)
                    {
                        this.EntityState = EntityState.Changed;
                    }
                }
				
				this.OnColumnChanged(BprBusinessProcessColumn.PngDefinition, entityData.PngDefinition);
				this.OnPropertyChanged("PngDefinition");
			}
		}
		#endregion
		
		#region PngAttributes	
		/// <summary>
		///		PngAttributes
		/// </summary>
		[DescriptionAttribute("")]
		[BindableAttribute(BindableSupport.Yes)]
		[DataObjectField(false, false, true)]
		[XmlElement(IsNullable=true)]
		[DataMember]
		public virtual System.Byte[] PngAttributes
		{
			get
			{
				return entityData.PngAttributes; 
			}
			
			set
			{
				if (entityData.PngAttributes == value)
				{
					return; // no change
				}
				
				this.OnColumnChanging(BprBusinessProcessColumn.PngAttributes, entityData.PngAttributes);
				entityData.PngAttributes = value;
				
				if (!_deserializing)
                {
                    if (this.EntityState == EntityState.Unchanged)
                    {
                        this.EntityState = EntityState.Changed;
                    }
                }
				
				this.OnColumnChanged(BprBusinessProcessColumn.PngAttributes, entityData.PngAttributes);
				this.OnPropertyChanged("PngAttributes");
			}
		}
		#endregion
		
		#region PngExtendedDescription	
		/// <summary>
		///		PngExtendedDescription
		/// </summary>
		[DescriptionAttribute("")]
		[BindableAttribute(BindableSupport.Yes)]
		[DataObjectField(false, false, true)]
		[XmlElement(IsNullable=true)]
		[DataMember]
		public virtual System.Byte[] PngExtendedDescription
		{
			get
			{
				return entityData.PngExtendedDescription; 
			}
			
			set
			{
				if (entityData.PngExtendedDescription == value)
				{
					return; // no change
				}
				
				this.OnColumnChanging(BprBusinessProcessColumn.PngExtendedDescription, entityData.PngExtendedDescription);
				entityData.PngExtendedDescription = value;
				
				if (!_deserializing)
                {
                    if (this.EntityState == EntityState.Unchanged)
                    {
                        this.EntityState = EntityState.Changed;
                    }
                }
				
				this.OnColumnChanged(BprBusinessProcessColumn.PngExtendedDescription, entityData.PngExtendedDescription);
				this.OnPropertyChanged("PngExtendedDescription");
			}
		}
		#endregion
		
		#region VersionActive	
		/// <summary>
		///		VersionActive
		/// </summary>
		[DescriptionAttribute("")]
		[BindableAttribute(BindableSupport.Yes)]
		[DataObjectField(false, false, false)]
		[DataMember]
		public virtual System.Int32 VersionActive
		{
			get
			{
				return entityData.VersionActive; 
			}
			
			set
			{
				if (entityData.VersionActive == value)
				{
					return; // no change
				}
				
				this.OnColumnChanging(BprBusinessProcessColumn.VersionActive, entityData.VersionActive);
				entityData.VersionActive = value;
				
				if (!_deserializing)
                {
                    if (this.EntityState == EntityState.Unchanged)
                    {
                        this.EntityState = EntityState.Changed;
                    }
                }
				
				this.OnColumnChanged(BprBusinessProcessColumn.VersionActive, entityData.VersionActive);
				this.OnPropertyChanged("VersionActive");
			}
		}
		#endregion
		
		#region UploadDefinition	
		/// <summary>
		///		UploadDefinition
		/// </summary>
		[DescriptionAttribute("")]
		[BindableAttribute(BindableSupport.Yes)]
		[DataObjectField(false, false, true)]
		[XmlElement(IsNullable=true)]
		[DataMember]
		public virtual System.Byte[] UploadDefinition
		{
			get
			{
				return entityData.UploadDefinition; 
			}
			
			set
			{
				if (entityData.UploadDefinition == value)
				{
					return; // no change
				}
				
				this.OnColumnChanging(BprBusinessProcessColumn.UploadDefinition, entityData.UploadDefinition);
				entityData.UploadDefinition = value;
				
				if (!_deserializing)
                {
                    if (this.EntityState == EntityState.Unchanged)
                    {
                        this.EntityState = EntityState.Changed;
                    }
                }
				
				this.OnColumnChanged(BprBusinessProcessColumn.UploadDefinition, entityData.UploadDefinition);
				this.OnPropertyChanged("UploadDefinition");
			}
		}
		#endregion
		
		#region PngDate	
		/// <summary>
		///		PngDate
		/// </summary>
		[DescriptionAttribute("")]
		[BindableAttribute(BindableSupport.Yes)]
		[DataObjectField(false, false, true)]
		[XmlElement(IsNullable=true)]
		[DataMember]
		public virtual DateTime? PngDate
		{
			get
			{
				return entityData.PngDate; 
			}
			
			set
			{
				if (entityData.PngDate == value)
				{
					return; // no change
				}
				
				this.OnColumnChanging(BprBusinessProcessColumn.PngDate, entityData.PngDate);
				entityData.PngDate = value;
				
				if (!_deserializing)
                {
                    if (this.EntityState == EntityState.Unchanged)
                    {
                        this.EntityState = EntityState.Changed;
                    }
                }
				
				this.OnColumnChanged(BprBusinessProcessColumn.PngDate, entityData.PngDate);
				this.OnPropertyChanged("PngDate");
			}
		}
		#endregion
		
		#endregion

		#region Validation
		/// <summary>
		/// This method is called by the constructor, and allows the addition of business rules
		/// to the <see cref="BprBusinessProcess"/> instance. To add business
		/// rules, simply override this method in the <see cref="BprBusinessProcess"/> class and
		/// populate the <see cref="EntityBase.ValidationRules"/> collection.
		/// </summary>
		protected override void AddValidationRules()
		{
			// Description must be non-null and at most 250 characters, which matches the length
			// given in DataObjectField above.
			ValidationRules.AddRule(CommonRules.NotNull, new ValidationRuleArgs("PngDescription", "Png Description"));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("PngDescription", "Png Description", 250));
			// Definition must be non-null; an empty array passes, and it is the default in the
			// entity data.
			ValidationRules.AddRule(CommonRules.NotNull, new ValidationRuleArgs("PngDefinition", "Png Definition"));
		}
		#endregion

		#region TableName
		/// <summary>
		/// Returns the name of the corresponding database table with which
		/// the <see cref="BprBusinessProcess"/> type is associated.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override string TableName
		{
			get 
			{
		        return "BprBusinessProcess";
			}
		}
		#endregion

		#region TableColumns
		/// <summary>
		/// Returns a list of all of the columns associated
		/// with the related database table
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override string[] TableColumns
		{
			get { 
				return new string[]
				{
				"PngId"
				,
				"VersionId"
				,
				"PngDescription"
				,
				"PngDefinition"
				,
				"PngAttributes"
				,
				"PngExtendedDescription"
				,
				"VersionActive"
				,
				"UploadDefinition"
				,
				"PngDate"
};
			}
		}
		#endregion
		

		#region AcceptChanges
		/// <summary>
		/// Resets the <see cref="BprBusinessProcess"/> object to an unchanged state.
		/// </summary> 
		/// <remarks>
		/// The <see cref="EntityState"/> property is set to an "Unchanged"
		/// state and the <see cref="EntityBase.CancelChanges"/> method will no longer
		/// reset any of the property values. All of the original values are reset
		/// as well, so a call to the <see cref="EntityBase.CancelChanges"/> method right after
		/// a call to the <see cref="EntityBase.AcceptChanges"/> method will not change any property
		/// values.
		/// </remarks>
		public override void AcceptChanges()
		{
			// Let the base class reset its state first; the snapshot below is then taken from the
			// accepted values.
			base.AcceptChanges();

			_originalData = null;
			// Clone copies the array fields by reference, so the snapshot shares byte arrays with
			// the live data.
			_originalData = (BprBusinessProcessEntityData)this.entityData.Clone();
		}
		#endregion
		
		#region IsPropertyChanged
		/// <summary>
		/// Used to determine if the value of a specific property on an instance
		/// has been changed since it was loaded.
		/// </summary>
		/// <param name="column">The <see cref="BprBusinessProcessColumn"/> to check.</param>
		/// <returns>A boolean value indicating if the property has been changed.</returns>
		public bool IsPropertyChanged(BprBusinessProcessColumn column)
		{
			switch (column)
			{
				case BprBusinessProcessColumn.PngId:
	  				// _originalData must not be null here, so AcceptChanges has to be called
	  				// before this method.
	  				return !entityData.PngId.Equals(this._originalData.PngId);
				case BprBusinessProcessColumn.VersionId:
	  				return !entityData.VersionId.Equals(this._originalData.VersionId);
				case BprBusinessProcessColumn.PngDescription:
	  				return entityData.PngDescription != this._originalData.PngDescription;
				case BprBusinessProcessColumn.PngDefinition:
	  				// Reference comparison: after any assignment of a new array this returns true,
	  				// even when the bytes are equal.
	  				return entityData.PngDefinition != this._originalData.PngDefinition;
				case BprBusinessProcessColumn.PngAttributes:
	  				return entityData.PngAttributes != this._originalData.PngAttributes;
				case BprBusinessProcessColumn.PngExtendedDescription:
	  				return entityData.PngExtendedDescription != this._originalData.PngExtendedDescription;
				case BprBusinessProcessColumn.VersionActive:
	  				return !entityData.VersionActive.Equals(this._originalData.VersionActive);
				case BprBusinessProcessColumn.UploadDefinition:
	  				return entityData.UploadDefinition != this._originalData.UploadDefinition;
				case BprBusinessProcessColumn.PngDate:
	  				return !entityData.PngDate.Equals(this._originalData.PngDate);
				default:
					// Columns not listed are reported as unchanged.
					return false;
			}
		}
		#endregion

		#region HasDataChanged
		/// <summary>
		/// Used to determine if the values of any property on an instance
		/// has been changed since it was loaded.
		/// </summary>
		/// <returns>A boolean value indicating if any of the properties have been changed.</returns>
		public bool HasDataChanged()
		{
			// Fails with a null reference if AcceptChanges has never been called, because
			// _originalData is then null.
			if (
				     !entityData.PngId.Equals(this._originalData.PngId) ||
				     !entityData.VersionId.Equals(this._originalData.VersionId) ||
				     entityData.PngDescription != this._originalData.PngDescription ||
				     entityData.PngDefinition != this._originalData.PngDefinition ||
				     entityData.PngAttributes != this._originalData.PngAttributes ||
				     entityData.PngExtendedDescription != this._originalData.PngExtendedDescription ||
				     !entityData.VersionActive.Equals(this._originalData.VersionActive) ||
				     entityData.UploadDefinition != this._originalData.UploadDefinition ||
				     !entityData.PngDate.Equals(this._originalData.PngDate) 
				)
			{
				return true;
			}

 			return false;
		}
		#endregion

		#region CancelChanges
		/// <summary>
		/// Rejects all changes made to the <see cref="BprBusinessProcess"></see> object since AcceptChanges was last called.
		/// </summary>
		/// <remarks>
		/// Here we cancel any pending edit and reset the <see cref="BprBusinessProcess"/> instance
		/// to the state saved by the last call to the <see cref="EntityBase.AcceptChanges"/> method.
		/// </remarks>
		public override void CancelChanges()
		{
			((IEditableObject)this).CancelEdit();
			
            if (_originalData != null)
            {
                // Restore a copy, not the snapshot itself, so later edits do not alter the
                // accepted values.
                entityData = (BprBusinessProcessEntityData)_originalData.Clone();
            }
		}
		#endregion

		#region Equals
		/// <summary>
		/// The Equals method compares the property values of 2 table rows to see if they match.
		/// It returns a true if all of the property values are equal and returns a false if they are not.
		/// This is a good method to use if comparing 2 objects to determine if they have the same property values.
		/// </summary>
		/// <param name="Object1">The first object to compare.</param>
		/// <param name="Object2">The second object to compare</param>
		/// <returns>A boolean that indicates if all the property values in the objects match.</returns>
		public static bool Equals(BprBusinessProcessBase Object1,BprBusinessProcessBase Object2)
		{
			// Two nulls count as equal, one null as unequal.
			if (Object1 == null && Object2 == null)
			{
				return true;
			}

            // both are not null, if either is null, then they are not -- can't be the same
            if (Object1 == null || Object2 == null)
            {
                return false;
            }
        		
			bool propertiesAreEqual = true;	
							if(Object1.PngId != Object2.PngId){propertiesAreEqual = false;}
							if(Object1.VersionId != Object2.VersionId){propertiesAreEqual = false;}
							if(Object1.PngDescription != Object2.PngDescription){propertiesAreEqual = false;}
						// Byte arrays are compared by reference, so two entities with identical
						// definition bytes in separate arrays are unequal.
						if(Object1.PngDefinition != Object2.PngDefinition){propertiesAreEqual = false;}
								
			// Nullable arrays: both null counts as equal, exactly one null counts as unequal, and
			// otherwise the references are compared.
			if(Object1.PngAttributes != null && Object2.PngAttributes != null)
			{
				if(Object1.PngAttributes != Object2.PngAttributes){propertiesAreEqual = false;}
			}
			else if(Object1.PngAttributes == null ^ Object2.PngAttributes == null)
				propertiesAreEqual = false;
				
			if(Object1.PngExtendedDescription != null && Object2.PngExtendedDescription != null)
			{
				if(Object1.PngExtendedDescription != Object2.PngExtendedDescription){propertiesAreEqual = false;}
			}
			else if(Object1.PngExtendedDescription == null ^ Object2.PngExtendedDescription == null)
				propertiesAreEqual = false;
							if(Object1.VersionActive != Object2.VersionActive){propertiesAreEqual = false;}
							
			if(Object1.UploadDefinition != null && Object2.UploadDefinition != null)
			{
				if(Object1.UploadDefinition != Object2.UploadDefinition){propertiesAreEqual = false;}
			}
			else if(Object1.UploadDefinition == null ^ Object2.UploadDefinition == null)
				propertiesAreEqual = false;
				// When both have values, the dates are compared by value.
				if(Object1.PngDate != null && Object2.PngDate != null)
			{
				if(Object1.PngDate != Object2.PngDate){ propertiesAreEqual = false;}
			}
			else if(Object1.PngDate == null ^ Object2.PngDate == null)
				propertiesAreEqual = false;
				
			// Every property is checked even after a mismatch is found; the result is the same as
			// stopping early.
			return propertiesAreEqual;
		}
		#endregion
		
		#region Clone Methods

		#region Copy
		/// <summary>
		/// This method takes the current <see cref="BprBusinessProcess"/> instance and does
		/// a shallow copy to a new instance.
		/// </summary>
		/// <returns>The copied <see cref="BprBusinessProcess"/>.</returns>
		public virtual BprBusinessProcess Copy()
		{
			BprBusinessProcess copy = new BprBusinessProcess();
			// Events are suppressed while copying so that handlers and the parent collection get
			// no notifications for the copy.
			copy.SuppressEntityEvents = true;
			copy.PngId = this.PngId;
			// Original key values are copied after the current ones, because setting PngId and
			// VersionId does not touch the originals.
			copy.OriginalPngId = this.OriginalPngId;
			copy.VersionId = this.VersionId;
			copy.OriginalVersionId = this.OriginalVersionId;
			copy.PngDescription = this.PngDescription;
			// Shallow copy: the copy shares byte arrays with this instance.
			copy.PngDefinition = this.PngDefinition;
			copy.PngAttributes = this.PngAttributes;
			copy.PngExtendedDescription = this.PngExtendedDescription;
			copy.VersionActive = this.VersionActive;
			copy.UploadDefinition = this.UploadDefinition;
			copy.PngDate = this.PngDate;
			// The state is copied last, because the setters above would otherwise leave it as
			// Added or Changed.
			copy.EntityState = this.EntityState;
			copy.SuppressEntityEvents = false;
			return copy;
		}
		
		/// <summary>
		/// Creates a shallow copy of the current <see cref="BprBusinessProcess"/> instance.
		/// </summary>
		/// <returns>The copied <see cref="BprBusinessProcess"/>.</returns>
		public object Clone()
		{
			return this.Copy();
		}

		/// <summary>
		/// Returns null for null input, and throws NotSupportedException for objects that do not
		/// implement ICloneable.
		/// </summary>
		public static object MakeCopyOf(object x)
		{
			if (x == null) return null;
			if (x is ICloneable) return ((ICloneable)x).Clone();
			throw new NotSupportedException("Object Does Not Implement the ICloneable Interface.");
		}
		#endregion

		#region Deep Copy

		///<summary>
		///Creates a deep copy of the current <see cref="BprBusinessProcess"/> instance by
		///cloning all properties recursively.
		///</summary>
		public virtual BprBusinessProcess DeepCopy()
		{
			return EntityHelper.Clone(this as BprBusinessProcess);
		}
		#endregion
		#endregion

		#region GetHashCode
        /// <summary>
        /// Determine hash code for <see cref="BprBusinessProcess"/> instance.
        /// </summary>
        public override int GetHashCode()
        {
            // The nullable arrays hash through ToString, which gives the type name, so their
            // contents do not affect the hash.
            return this.PngId.GetHashCode()^this.VersionId.GetHashCode()^(PngDescription == null ? "" : PngDescription).GetHashCode()^(PngDefinition == null ? 0 : PngDefinition.GetHashCode())^(PngAttributes == null ? "" : PngAttributes.ToString()).GetHashCode()^(PngExtendedDescription == null ? "" : PngExtendedDescription.ToString()).GetHashCode()^this.VersionActive.GetHashCode()^(UploadDefinition == null ? "" : UploadDefinition.ToString()).GetHashCode()^(PngDate == null ? "" : PngDate.ToString()).GetHashCode();
        }
        #endregion
        
        #region Equals
		/// <summary>
		/// Gets a value indicating whether this instance is equal to the specified <see cref="BprBusinessProcess"/> instance.
		/// </summary>
		/// <param name="Object1">A <see cref="BprBusinessProcess"/> instance.</param>
		/// <returns>true if this instance is equal to the obj parameter; otherwise, false.</returns>
        public override bool Equals (Object Object1)
        {
			// Any BprBusinessProcessBase compares field by field; the original values and the
			// entity state are not included.
			return (Object1 is BprBusinessProcessBase) && Equals(this, (BprBusinessProcessBase)Object1);
		}
		/// <summary>
		/// Gets a value indicating whether this instance is equal to the specified <see cref="BprBusinessProcess"/> instance.
		/// </summary>
		/// <param name="toObject">A <see cref="BprBusinessProcess"/> instance.</param>
		/// <returns>true if this instance is equal to the obj parameter; otherwise, false.</returns>
        public virtual bool Equals (BprBusinessProcessBase toObject)
        {
			if (toObject == null) { return false; }
			return Equals(this, toObject);
        }
		#endregion
		
		#region BprBusinessProcessEntityData class
		
		[Serializable, EditorBrowsable(EditorBrowsableState.Never)]
		internal protected class BprBusinessProcessEntityData : ICloneable
		{
			#region Private Data Members
			/// <summary>
			/// A new data block starts as Added, so a newly constructed entity counts as dirty.
			/// </summary>
			private EntityState currentEntityState = Entities.EntityState.Added;

			public System.Int32 PngId;
			public System.Int32 OriginalPngId = 0;
			public System.Int32 VersionId;
			public System.Int32 OriginalVersionId = 0;
			public string PngDescription = string.Empty;
			/// <summary>
			/// Starts as an empty, non-null array so the NotNull rule passes on a new entity.
			/// </summary>
			public System.Byte[] PngDefinition = new byte[0];
			public System.Byte[] PngAttributes = null;
			public System.Byte[] PngExtendedDescription = null;
			public System.Int32 VersionActive;
			public System.Byte[] UploadDefinition = null;
			public DateTime? PngDate = null;
			#endregion

			#region Public Members
			///<summary>
			///	Creates a copy of the entity data.
			///</summary>

			public object Clone()
			{
				BprBusinessProcessEntityData _tmp = new BprBusinessProcessEntityData();
				_tmp.PngId = this.PngId;
				_tmp.OriginalPngId = this.OriginalPngId;
				_tmp.VersionId = this.VersionId;
				_tmp.OriginalVersionId = this.OriginalVersionId;
				_tmp.PngDescription = this.PngDescription;
				_tmp.PngDefinition = this.PngDefinition;
				_tmp.PngAttributes = this.PngAttributes;
				_tmp.PngExtendedDescription = this.PngExtendedDescription;
				_tmp.VersionActive = this.VersionActive;
				_tmp.UploadDefinition = this.UploadDefinition;
				_tmp.PngDate = this.PngDate;
				
				// The state is part of the copied data, so restoring a snapshot also restores the
				// state.
				_tmp.EntityState = this.EntityState;
				return _tmp;
			}
			
			/// <summary>
			/// The current entity state
			/// </summary>
            [Browsable(false), XmlIgnore]
            public EntityState EntityState 
            {
                get { return this.currentEntityState; }
                set { this.currentEntityState = value; }
            }
            
			#endregion
		}
		#endregion
		
		#region Events
		
		#region BprBusinessProcessEventHandler
		/// <summary>
		/// Represents the method that will handle the <see cref="ColumnChanging"/> or <see cref="ColumnChanged"/> event of a <see cref="BprBusinessProcess"/>.
		/// </summary>
		[field: NonSerialized]
		public event BprBusinessProcessEventHandler ColumnChanging;
		/// <summary>
		/// Represents the method that will handle the <see cref="ColumnChanging"/> or <see cref="ColumnChanged"/> event of a <see cref="BprBusinessProcess"/>.
		/// </summary>
		[field: NonSerialized]
		public event BprBusinessProcessEventHandler ColumnChanged;
	
			
		/// <summary>
		/// Raises the <see cref="ColumnChanging"/> event.
		/// </summary>
		/// <param name="column">
		/// One of the <see cref="BprBusinessProcessColumn"/> values.
		/// </param>
		public void OnColumnChanging(BprBusinessProcessColumn column)
		{
			this.OnColumnChanging(column, null);
		}
			
		/// <summary>
		/// Raises the <see cref="ColumnChanged"/> event.
		/// </summary>
		/// <param name="column">
		/// One of the <see cref="BprBusinessProcessColumn"/> values.
		/// </param>
		public void OnColumnChanged(BprBusinessProcessColumn column)
		{
			this.OnColumnChanged(column, null);
		}
		
		/// <summary>
		/// Raises the <see cref="ColumnChanging"/> event.
		/// </summary>
		/// <param name="column">
		/// One of the <see cref="BprBusinessProcessColumn"/> values.
		/// </param>
		/// <param name="value">The current value of the column.</param>
		public void OnColumnChanging(BprBusinessProcessColumn column, object value)
		{
			// When changed entities are not tracked, an existing tracked entity is removed from
			// the manager before its first edit. Added entities stay tracked.
			if (IsEntityTracked && this.EntityState != EntityState.Added && !EntityManager.TrackChangedEntities)
			{
				EntityManager.StopTracking(entityTrackingKey);
			}

			if (!SuppressEntityEvents)
			{
				// The delegate is copied to a local first, so a handler removed during the null
				// check cannot cause a null call.
				BprBusinessProcessEventHandler handler = this.ColumnChanging;
				if (handler != null)
					handler(this, new BprBusinessProcessEventArgs(column, value));
			}
		}
		
		/// <summary>
		/// Raises the <see cref="ColumnChanged"/> event.
		/// </summary>
		/// <param name="column">
		/// One of the <see cref="BprBusinessProcessColumn"/> values.
		/// </param>
		/// <param name="value">The current value of the column.</param>
		public void OnColumnChanged(BprBusinessProcessColumn column, object value)
		{
			if (!SuppressEntityEvents)
			{
				BprBusinessProcessEventHandler handler = this.ColumnChanged;
			    if (handler != null)
				    handler(this, new BprBusinessProcessEventArgs(column, value));
				// Collection notification happens only when events are not suppressed.
				this.OnEntityChanged();
			}
		}
		#endregion
		#endregion

        /// <summary>
        /// Creates a new <see cref="BprBusinessProcess"/> instance.
        /// Wrapper for Constructor, in order to be consistent.
        /// </summary>
        public static BprBusinessProcess CreateBprBusinessProcess(int pngId, int versionId, string pngDescription, byte[] pngDefinition, byte[] pngAttributes, byte[] pngExtendedDescription, int versionActive, byte[] uploadDefinition, DateTime? pngDate)
        {
            // Setters run on a new Added entity, so the state stays Added.
            BprBusinessProcess item = new BprBusinessProcess();
            item.PngId = pngId;
            item.VersionId = versionId;
            item.PngDescription = pngDescription;
            item.PngDefinition = pngDefinition;
            item.PngAttributes = pngAttributes;
            item.PngExtendedDescription = pngExtendedDescription;
            item.VersionActive = versionActive;
            item.UploadDefinition = uploadDefinition;
            item.PngDate = pngDate;
            return item;
        }




        #region Cancel Add New Event Handler
        /// <summary>
        /// Let the caller know that a "Cancel AddNew" was invoked.
        /// </summary>
        [field: NonSerialized]
        public event CancelAddNewEventHandler CancelAddNew;

        /// <summary>
        /// Raises the CancelAddNew event.
        /// </summary>
        public void OnCancelAddNew()
        {
            if (!SuppressEntityEvents)
            {
                CancelAddNewEventHandler handler = this.CancelAddNew;
                if (handler != null) handler(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Represents the method that will handle the <see cref="CancelAddNew">CancelAddNew</see> event of an <see cref="BprBusinessProcess">BprBusinessProcess</see>.
        /// </summary>
        public delegate void CancelAddNewEventHandler(object sender, System.EventArgs e);
        #endregion



 #region ParentCollection
		/// <summary>
		/// Gets and sets the collection that this type is related to.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public override System.Object ParentCollection
		{
			get 
			{
		        return this.parentCollection;
			}
			set
			{
			    this.parentCollection = value as TList<BprBusinessProcess>;
			}
		}
		#endregion

		#region OnEntityChanged
		void OnEntityChanged()
		{
			// No notification is sent during an IEditableObject edit; EndEdit finalises the state
			// instead.
			if (!this.SuppressEntityEvents && !inTxn && parentCollection != null)
			{
				parentCollection.EntityChanged(this as BprBusinessProcess);
			}
		}
		#endregion
		#region IEditableObject Members

		void IEditableObject.BeginEdit()
		{
			if (!inTxn)
			{
				// Only the first BeginEdit takes a backup; nested calls keep the earlier snapshot.
				this.backupData = (BprBusinessProcessEntityData)entityData.Clone();
				inTxn = true;
			}
		}

		void IEditableObject.CancelEdit()
		{
            if (inTxn)
            {
                // Restores the backup, including the entity state, because the state is stored in
                // the data block.
                this.entityData = backupData;
                this.backupData = null;
                inTxn = false;
                
                // A row that was added through binding and then cancelled is taken out of its
                // parent collection.
                if (bindingIsNew)
                {
                	if (parentCollection != null)
                	{
                		parentCollection.Remove((BprBusinessProcess)this);
                	}
                }
            }
		}

		void IEditableObject.EndEdit()
		{
			if (inTxn)
			{
				this.backupData = null;
				// IsDirty is true for a new entity in the Added state, so a new binding row is
				// kept as Added.
				if (this.IsDirty)
				{
					if (bindingIsNew)
					{
						this.EntityState = EntityState.Added;
						bindingIsNew = false; 
					}
					else
					{
		                if (this.EntityState == EntityState.Unchanged)
		                {
		                    this.EntityState = EntityState.Changed;
		                }					    
					}
				}
				// Cleared even when nothing changed, so a later cancel does not remove the row.
				bindingIsNew = false;
				inTxn = false;
			}
		}
		#endregion


		#region IComponent members
		private System.ComponentModel.ISite _site;
		/// <inheritdoc />
		[XmlIgnore, SoapIgnore, Browsable(false)]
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

		/// <summary>
		/// Called when this object instance gets disposed.
		/// </summary>
		[field: NonSerialized]
		public event System.EventHandler Disposed;

		/// <inheritdoc />
		virtual public void Dispose()
		{
			// remove parent relationship
			this.parentCollection = null;
			// Raises Disposed; the parent link is cleared first, so handlers see the entity
			// already detached.
			this.Dispose(true);
			// prevent further calls to the finalizer, since we're now disposed
			GC.SuppressFinalize(this);
		}

		/// <summary>
        /// Releases resources used by the <see cref="BprBusinessProcess"/> instance
        /// </summary>
		/// <param name="disposing">
		/// When false, resources were released because an object Finalizer
		/// was invoked. When true, resources were released because <see cref="Dispose()"/>
		/// was invoked.
		/// </param>
		virtual protected void Dispose(bool disposing)
		{
			if ( disposing )
			{
				System.EventHandler eh = this.Disposed;
				if (eh != null) eh(this, System.EventArgs.Empty);
			}
		}
		#endregion





		#region EntityId
	
		[XmlIgnore]
		public virtual BprBusinessProcessKey EntityId
		{
			get
			{
				// Created lazily from the current PngId and VersionId, with the key linked back to
				// this entity.
				if (_entityId == null)
					_entityId = new BprBusinessProcessKey(this);
					
				return _entityId;
			}
			set
			{
				// Binds the assigned key to this entity, so later key edits are written into the
				// entity's fields.
				if( value != null )
					value.Entity = this;
					
				_entityId = value;
			}
		}
		#endregion
		
		#region EntityState
    	/// <summary>
        /// The current <see cref="EntityState"/> of the object.
        /// </summary>
		[XmlIgnore, Browsable(false)]
        public override EntityState EntityState 
        {
            // The state is read from and written to entityData, so swapping entityData, as cancel
            // and restore do, also swaps the state.
            get { return this.entityData.EntityState; }
            set { this.entityData.EntityState = value; }
        }
		#endregion

		#region EntityTrackingKey
		
		/// <summary>
		/// The key for entity manager
		/// </summary>
		[XmlIgnore]
		public override string EntityTrackingKey
		{
			get
			{
				// Built once and cached, for example "BprBusinessProcess|5|2" for PngId 5 and
				// VersionId 2. Later key changes do not update it.
				if( this.entityTrackingKey == null )
				{
					this.entityTrackingKey = new System.Text.StringBuilder("BprBusinessProcess")
					.Append("|").Append(this.PngId.ToString())
					.Append("|").Append(this.VersionId.ToString())
					.ToString();

				}
					
				return this.entityTrackingKey; 
			}
			set
			{
				// A null assignment is ignored, so the cached key cannot be cleared this way.
				if( value != null )
				{
					this.entityTrackingKey = value;
				}
			}
		}
		#endregion
		
        /// <summary>
        /// Returns the property values of the BprBusinessProcessBase as a formatted string.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Index 10 is the runtime type and 9 is the newline. Arrays show their type name, not
            // their bytes.
            return string.Format( 
                System.Globalization.CultureInfo.InvariantCulture, 
                @"{10}{9}- PngId: {0}{9}- VersionId: {1}{9}- PngDescription: {2}{9}- PngDefinition: {3}{9}- PngAttributes: {4}{9}- PngExtendedDescription: {5}{9}- VersionActive: {6}{9}- UploadDefinition: {7}{9}- PngDate: {8}{9}",
                PngId, VersionId, PngDescription, PngDefinition, (PngAttributes == null ? string.Empty : PngAttributes.ToString()), (PngExtendedDescription == null ? string.Empty : PngExtendedDescription.ToString()), VersionActive, (UploadDefinition == null ? string.Empty : UploadDefinition.ToString()), (PngDate == null ? string.Empty : PngDate.ToString()), System.Environment.NewLine, this.GetType());
         }





        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="BprBusinessProcess"/> class.
        /// </summary>
        public BprBusinessProcessBase()
        {
            entityData = new BprBusinessProcessEntityData();
            backupData = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BprBusinessProcess"/> class.
        /// </summary>

        public BprBusinessProcessBase(System.Int32 pngId, System.Int32 versionId, string pngDescription, System.Byte[] pngDefinition, System.Byte[] pngAttributes, System.Byte[] pngExtendedDescription, System.Int32 versionActive, System.Byte[] uploadDefinition, DateTime? pngDate)
        {
            entityData = new BprBusinessProcessEntityData();
            backupData = null;

            // Properties are set through their setters, so change events fire and the key is kept
            // in step; the state stays Added.
            this.PngId = pngId;
            this.VersionId = versionId;
            this.PngDescription = pngDescription;
            this.PngDefinition = pngDefinition;
            this.PngAttributes = pngAttributes;
            this.PngExtendedDescription = pngExtendedDescription;
            this.VersionActive = versionActive;
            this.UploadDefinition = uploadDefinition;
            this.PngDate = pngDate;

        }
        #endregion

#region Deserialization Routines
		
		/// <summary>
		/// Occurs before this instance is deserialized
		/// </summary>
		/// <param name="context"></param>
		[OnDeserializing]
		private void Initialize_BeforeDeserializing(StreamingContext context)
		{
			// The flag is set before any member is restored, so setters called during
			// deserialization keep the state as it was.
			_deserializing = true;
			
			// Initialize object, it's deserializing
			entityData = new BprBusinessProcessEntityData();
			backupData = null;
			// Validation rules are registered here because no constructor runs during
			// deserialization.
			AddValidationRules();

		}
		
		/// <summary>
		/// Occurs after this instance is deserialized
		/// </summary>
		/// <param name="context"></param>
		[OnDeserialized]
		private void Initialize_Deserialized(StreamingContext context)
		{
		    _deserializing = false;            
        }



#endregion

    }

	#region BprBusinessProcessEventArgs class
	/// <summary>
	/// Provides data for the ColumnChanging or ColumnChanged event.
	/// </summary>
	public class BprBusinessProcessEventArgs : System.EventArgs
	{
		#region Private Members
		/// <summary>
		/// Private members
		/// </summary>
		private BprBusinessProcessColumn column;
		/// <summary>
		/// Holds the value passed by the caller; the single-argument constructor leaves it null.
		/// </summary>
		private object value;
		#endregion
		
		#region Constructors
		/// <summary>
		/// Creates a new instance of the <see cref="BprBusinessProcessEventArgs"/> class.
		/// </summary>
		/// <param name="column">One of the <see cref="BprBusinessProcessColumn"/> values.</param>
		public BprBusinessProcessEventArgs(BprBusinessProcessColumn column)
		{
			this.column = column;
		}
		
		/// <summary>
		/// Creates a new instance of the <see cref="BprBusinessProcessEventArgs"/> class.
		/// </summary>
		/// <param name="column">One of the <see cref="BprBusinessProcessColumn"/> values.</param>
		/// <param name="value">The value of the column.</param>
		public BprBusinessProcessEventArgs(BprBusinessProcessColumn column, object value)
		{
			this.column = column;
			this.value = value;
		}
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Returns one of the <see cref="BprBusinessProcessColumn"/> values.
		/// </summary>
		public BprBusinessProcessColumn Column
		{
			get{ return column;}
		}
		
		/// <summary>
		/// Returns the value of the column for the event.
		/// </summary>
		public object Value
		{
			get{ return value;}
		}
		#endregion
	}
	#endregion
}
