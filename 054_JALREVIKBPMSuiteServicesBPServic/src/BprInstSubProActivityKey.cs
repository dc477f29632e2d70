using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	#region BprInstSubProActivityKey
	
	///<summary>
	/// Represents the key for <see cref="BprInstSubProActivity"/> object.
	///</summary>
	[CLSCompliant(true)]
	[Serializable]
	public class BprInstSubProActivityKey : EntityKeyBase
	{
		#region Private members
		
		BprInstSubProActivityBase _entity;
		int _insId;
		int _pngId;
		int _proId;
		int _actId;
		int _versionId;
		#endregion
	
		#region Constructors
		
		/// <summary>
		/// Initalizes a new instance of the <see cref="BprInstSubProActivityKey"/> class.
		/// </summary>
		public BprInstSubProActivityKey()
		{
		}
		
		/// <summary>
		/// Initalizes a new instance of the <see cref="BprInstSubProActivityKey"/> class.
		/// </summary>
		public BprInstSubProActivityKey(BprInstSubProActivityBase entity)
		{
			// The entity is attached before the ids are copied, so each id setter below also
			// writes the same value back into the entity; with a null entity only the key's own
			// fields are set.
			Entity = entity;
			
			if (entity != null)
			{
   			this.InsId = entity.InsId;
			
   			this.PngId = entity.PngId;
			
   			this.ProId = entity.ProId;
			
   			this.ActId = entity.ActId;
			
   			this.VersionId = entity.VersionId;
			
			}
		}
		
		/// <summary>
		/// Initalizes a new instance of the <see cref="BprInstSubProActivityKey"/> class.
		/// </summary>
		public BprInstSubProActivityKey(int insId, int pngId, int proId, int actId, int versionId)
		{
			this.InsId = insId;
			this.PngId = pngId;
			this.ProId = proId;
			this.ActId = actId;
			this.VersionId = versionId;
		}
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Gets or sets the BprInstSubProActivity class.
		/// </summary>
		/// <value>The Entity.</value>
		public BprInstSubProActivityBase Entity
		{
			get
			{
				return _entity;
			}
			set
			{
				_entity = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the InsId.
		/// </summary>
		/// <value>The InsId.</value>
		public int InsId
		{
			get
			{
				return _insId;
			}
			set
			{
				// Setting a key part pushes the value into the attached entity first, keeping key
				// and entity in step; with no entity attached only the local field changes.
				if(Entity != null)
					Entity.InsId = value;
				_insId = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the PngId.
		/// </summary>
		/// <value>The PngId.</value>
		public int PngId
		{
			get
			{
				return _pngId;
			}
			set
			{
				if(Entity != null)
					Entity.PngId = value;
				_pngId = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ProId.
		/// </summary>
		/// <value>The ProId.</value>
		public int ProId
		{
			get
			{
				return _proId;
			}
			set
			{
				if(Entity != null)
					Entity.ProId = value;
				_proId = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ActId.
		/// </summary>
		/// <value>The ActId.</value>
		public int ActId
		{
			get
			{
				return _actId;
			}
			set
			{
				if(Entity != null)
					Entity.ActId = value;
				_actId = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the VersionId.
		/// </summary>
		/// <value>The VersionId.</value>
		public int VersionId
		{
			get
			{
				return _versionId;
			}
			set
			{
				if(Entity != null)
					Entity.VersionId = value;
				_versionId = value;
			}
		}
		#endregion


		#region Misc Methods
		/// <summary>
		/// Loads values from a IDictionary object. (Typically a collection like HttpContext, SessionState, ViewState, Cache, etc.)
		/// </summary>
		public override void Load(IDictionary values)
		{
   			if (values != null)
   			{
				// A missing or null entry loads as 0 rather than leaving the previous value, so a
				// partial dictionary resets the absent key parts.
				InsId = (values["InsId"] != null) ? (int) EntityUtil.ChangeType(values["InsId"], typeof(int)) : (int)0;
   				PngId = (values["PngId"] != null) ? (int) EntityUtil.ChangeType(values["PngId"], typeof(int)) : (int)0;
   				ProId = (values["ProId"] != null) ? (int) EntityUtil.ChangeType(values["ProId"], typeof(int)) : (int)0;
   				ActId = (values["ActId"] != null) ? (int) EntityUtil.ChangeType(values["ActId"], typeof(int)) : (int)0;
   				VersionId = (values["VersionId"] != null) ? (int) EntityUtil.ChangeType(values["VersionId"], typeof(int)) : (int)0;
			}
		}
		
		/// <summary>
		/// Creates a new <see cref="IDictionary"/> object and loads property values into it.
		/// </summary>
		public override IDictionary ToDictionary()
		{
			// Keys match the property names read by Load, so ToDictionary output can be fed
			// straight back into Load.
			IDictionary values = new Hashtable();
   			values.Add("InsId", InsId);
   			values.Add("PngId", PngId);
   			values.Add("ProId", ProId);
   			values.Add("ActId", ActId);
   			values.Add("VersionId", VersionId);
			return values;
		}
		
		/// <summary>
		/// Returns a String that represents the current Object.
		/// </summary>
		public override string ToString()
		{
 			// Index 5 is the line break, placed after every part, so the text ends with a trailing
 			// newline.
 			return String.Format("InsId: {0}{5}"
+ "PngId: {1}{5}"
+ "ProId: {2}{5}"
+ "ActId: {3}{5}"
+ "VersionId: {4}{5}"
				, this.InsId
				, this.PngId
				, this.ProId
				, this.ActId
				, this.VersionId
				, Environment.NewLine);
		}
		#endregion
	}
	#endregion
}
