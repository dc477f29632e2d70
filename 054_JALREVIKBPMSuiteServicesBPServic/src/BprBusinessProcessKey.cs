#region Using Directives

using System;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// Represents the primary key fields from the BprBusinessProcess table.
	/// </summary>
	[Serializable]
	[System.CLSCompliant(true)]
	public class BprBusinessProcessKey : EntityKeyBase
	{
	    #region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprBusinessProcessKey"/> class.
		/// </summary>
		public BprBusinessProcessKey()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="BprBusinessProcessKey"/> class.
		/// </summary>
		/// <param name="entity">The <see cref="BprBusinessProcess"/> instance.</param>
		public BprBusinessProcessKey(BprBusinessProcessBase entity)
		{
			// The key is attached before the fields are copied, so the setters below write the
			// same values back into the entity.
			this.Entity = entity;
			if (entity != null) //Entity may be null when this is called for GetBy() results key
			{
			  // Assigning through the setter also writes to the entity; it stops there because the
			  // entity setter ignores equal values.
			  this.PngId = entity.PngId;
			  this.VersionId = entity.VersionId;
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprBusinessProcessKey"/> class.
		/// </summary>
		/// <param name="pngId">A <see cref="System.Int32"/> instance.</param>
		/// <param name="versionId">A <see cref="System.Int32"/> instance.</param>
		public BprBusinessProcessKey(System.Int32 pngId, System.Int32 versionId)
		{
			this.PngId = pngId;
			this.VersionId = versionId;
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Get/Set the <see cref="BprBusinessProcess"/> instance of this key.
		/// </summary>
		public BprBusinessProcessBase Entity 
		{
			get
			{ return _entity; }
			
			set
			{ this._entity = value; }
		}

        /// <summary>
        /// Get/Set value for PngId
        /// </summary>
        public System.Int32 PngId
		{
			get
			{ return _pngId; }
			
			set
			{
				// Writes through to the attached entity so that the key and the entity fields
				// never diverge.
				if( Entity != null)
					Entity.PngId = value;
					
				_pngId = value; 
			}
		}
		
        /// <summary>
        /// Get/Set value for VersionId
        /// </summary>
        public System.Int32 VersionId
		{
			get
			{ return _versionId; }
			
			set
			{
				if( Entity != null)
					Entity.VersionId = value;
					
				_versionId = value; 
			}
		}
		
		#endregion
		 
		#region Load dictionary
		/// <summary>
		/// Load the key properties from a dictionary.
		/// </summary>
		/// <param name="values">A dictionary instance to read from.</param>
		public override void Load(IDictionary values)
		{
			if (values != null)
			{
				// A missing or null entry becomes 0; values that are present are converted to
				// Int32 by EntityUtil.ChangeType.
				this.PngId = (values["PngId"] != null) ? (System.Int32) EntityUtil.ChangeType(values["PngId"], typeof(System.Int32)) : (int)0;
				this.VersionId = (values["VersionId"] != null) ? (System.Int32) EntityUtil.ChangeType(values["VersionId"], typeof(System.Int32)) : (int)0;
			}
		}
		#endregion
		
		#region ToDictionary
		/// <summary>
		/// Convert the <see cref="BprBusinessProcess"/> composite key properties to a dictionary.
		/// </summary>
		/// <returns>An <see cref="IDictionary"/> instance that contains the entity's key properties.</returns> 
		public override IDictionary ToDictionary()
		{
		    // Hashtable, so the order of the keys is not preserved.
		    IDictionary values = new Hashtable();
		    
			values.Add("PngId", this.PngId);
			values.Add("VersionId", this.VersionId);
			return values;
		}
		#endregion
		
		#region ToString
		/// <summary>
		/// Convert the entity key properties to a string representation.
		/// </summary>
		/// <returns>A string representation of this instance.</returns>
        public override string ToString()
        {
            return String.Format(  

				"PngId: {0}{2}VersionId: {1}{2}"
				,PngId
				,VersionId
				,Environment.NewLine
			);
        }
        #endregion
		
		#region Private members
		private BprBusinessProcessBase _entity;
		private System.Int32 _pngId;
		private System.Int32 _versionId;
		#endregion
	}
}
