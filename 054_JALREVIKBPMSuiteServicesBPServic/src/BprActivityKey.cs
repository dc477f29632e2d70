using System;
using System.Xml.Serialization;
using System.Collections;
using System.Security.Permissions;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	#region BprActivityKey

	/// <summary>
	/// This class allows the BprActivity object  
	/// to be retrieved by a variety of getByX functions.  If the signature of a
	/// getByX function contains an object of this type then the entity will
	/// be returned by the most derived type of the columns that have been filled.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class BprActivityKey: EntityKeyBase
	{
		#region Private Member Variables
		/// <summary>
		/// When set, this key's setters write straight through to the entity's columns.
		/// </summary>
		private BprActivityBase _entity;
		
		private int _pngId;
		private int _proId;
		private int _actId;
		private int _versionId;
		#endregion
		
		#region Constructors
		///<summary>
		/// Initializes a new instance of the <see cref="BprActivityKey"/> class.
		///</summary>
		public BprActivityKey()
		{ }
		
		///<summary>
		/// Initializes a new instance of the <see cref="BprActivityKey"/> class. 
		///</summary>
		///<param name="entity">Instance of the entity that this key belongs to.</param>
		public BprActivityKey(BprActivityBase entity)
		{
			// Entity is assigned before the columns, so each assignment below writes the entity's
			// own value back to it. The entity's equality check makes that write do nothing.
			this.Entity = entity;
			if (entity != null)
			{
			
				this.PngId = entity.PngId;
				this.ProId = entity.ProId;
				this.ActId = entity.ActId;
				this.VersionId = entity.VersionId;
			}
		}
		
		///<summary>
		/// Initializes a new instance of the <see cref="BprActivityKey"/> class. 
		///</summary>
		public BprActivityKey(				int pngId				, 				int proId				, 				int actId				, 				int versionId				)
		{
			// No entity is attached, so these values stay in the key alone.
			this.PngId = pngId;
			this.ProId = proId;
			this.ActId = actId;
			this.VersionId = versionId;
		}
		#endregion
		
		#region Public Properties

		///<summary>
		///  The instance of the related BprActivity that this object
		/// belongs to.
		///</summary>
		public BprActivityBase Entity
		{
			get { return _entity; }
			set { _entity = value; }
		}
		
		
		///<summary>
		/// The PngId property.
		///</summary>
		public int PngId
		{
			get { return _pngId; }
			
			set
			{
				// The entity is updated first. Its setter writes back to this key, and the
				// assignment below then stores the same value again.
				if (Entity != null)
					Entity.PngId = value;
				_pngId = value;
			}
		}
		
		///<summary>
		/// The ProId property.
		///</summary>
		public int ProId
		{
			get { return _proId; }
			
			set
			{
				if (Entity != null)
					Entity.ProId = value;
				_proId = value;
			}
		}
		
		///<summary>
		/// The ActId property.
		///</summary>
		public int ActId
		{
			get { return _actId; }
			
			set
			{
				if (Entity != null)
					Entity.ActId = value;
				_actId = value;
			}
		}
		
		///<summary>
		/// The VersionId property.
		///</summary>
		public int VersionId
		{
			get { return _versionId; }
			
			set
			{
				if (Entity != null)
					Entity.VersionId = value;
				_versionId = value;
			}
		}
		#endregion

		#region Utility/Misc

		#region Load
		///<summary>
		/// Loads values into this instance from a supplied IDictionary object.
		///</summary>
		public override void Load(IDictionary values)
		{
			if (values != null)
			{
				// A missing or null entry becomes 0. Other values are converted to int, and a
				// value that cannot be converted throws.
				this.PngId = (values["PngId"] != null) ? (int) EntityUtil.ChangeType(values["PngId"], typeof(int)) : (int)0;
				this.ProId = (values["ProId"] != null) ? (int) EntityUtil.ChangeType(values["ProId"], typeof(int)) : (int)0;
				this.ActId = (values["ActId"] != null) ? (int) EntityUtil.ChangeType(values["ActId"], typeof(int)) : (int)0;
				this.VersionId = (values["VersionId"] != null) ? (int) EntityUtil.ChangeType(values["VersionId"], typeof(int)) : (int)0;
			} // if
		} // method
		#endregion
		
		#region ToDictionary
		///<summary>
		/// Supports the CSLA infrastructure, allowing lazy loading of columns to be translated 
		/// into NameValue pairs for a pending stored procedure's 
		/// parameter list.
		///</summary>
		public override IDictionary ToDictionary()
		{
			// Key names match the ones Load reads, so a dictionary from here can be fed back into
			// Load.
			IDictionary values = new Hashtable();
			
			values.Add("PngId", this.PngId);
			values.Add("ProId", this.ProId);
			values.Add("ActId", this.ActId);
			values.Add("VersionId", this.VersionId);
			return values;
		}
		#endregion

		#region ToString

		/// <summary>
		/// Provides a string representation of this object.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
		public override string ToString()
		{
			// Writes each key column on its own line, followed by a trailing newline.
			return String.Format("PngId: {0}{4}ProId: {1}{4}ActId: {2}{4}VersionId: {3}{4}"
				, this.PngId, this.ProId, this.ActId, this.VersionId, Environment.NewLine);
		}
		#endregion

		#endregion
	} // class
	#endregion
	
} // end namespace
