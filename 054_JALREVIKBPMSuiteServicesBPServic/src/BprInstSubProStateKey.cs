using System;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{		
	/// <summary>
	/// Encapsulates the 'BPR_INST_SUB_PRO_STATE' table
	/// </summary>
	[Serializable]
	[System.CLSCompliant(true)]
	public class BprInstSubProStateKey : EntityKeyBase
	{
		#region Variables
		private BprInstSubProStateBase _entity = null;
		private int _insId;
		private int _pngId;
		private int _proId;
		private int _sttId;
		private int _sttCondition;
		private int _versionId;
		#endregion
		#region Constructors
		public BprInstSubProStateKey()
		{
		}
		
		/// <summary>
		/// A null entity is allowed and leaves every identifier at zero.
		/// </summary>
		public BprInstSubProStateKey(BprInstSubProStateBase entity)
		{
			// Entity is assigned before the values are copied, so each setter below also writes
			// the value back into the same entity; the entity keeps the values it already had.
			Entity = entity;
			if (entity != null)
			{
				InsId = entity.InsId;
				PngId = entity.PngId;
				ProId = entity.ProId;
				SttId = entity.SttId;
				SttCondition = entity.SttCondition;
				VersionId = entity.VersionId;
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the BprInstSubProStateKey class
		/// </summary>
		public BprInstSubProStateKey(int insId, int pngId, int proId, int sttId, int sttCondition, int versionId)
		{
			// These setters go through the properties, but Entity is still null at this point, so
			// nothing else is updated.
			InsId = insId;
			PngId = pngId;
			ProId = proId;
			SttId = sttId;
			SttCondition = sttCondition;
			VersionId = versionId;
		}
		#endregion
		
		#region Public properties
		
		public BprInstSubProStateBase Entity
		{
			get { return _entity;}
			set { _entity = value; }
		}
		
		public int InsId
		{
			get { return _insId;}
			set	
			{
				// While a linked entity is present, every key change is pushed to it first, so the
				// key and its entity always hold the same identifiers.
				if( Entity != null )
					Entity.InsId = value;
				_insId = value;
			}
		}
		public int PngId
		{
			get { return _pngId;}
			set	
			{
				if( Entity != null )
					Entity.PngId = value;
				_pngId = value;
			}
		}
		public int ProId
		{
			get { return _proId;}
			set	
			{
				if( Entity != null )
					Entity.ProId = value;
				_proId = value;
			}
		}
		public int SttId
		{
			get { return _sttId;}
			set	
			{
				if( Entity != null )
					Entity.SttId = value;
				_sttId = value;
			}
		}
		public int SttCondition
		{
			get { return _sttCondition;}
			set	
			{
				if( Entity != null )
					Entity.SttCondition = value;
				_sttCondition = value;
			}
		}
		public int VersionId
		{
			get { return _versionId;}
			set	
			{
				if( Entity != null )
					Entity.VersionId = value;
				_versionId = value;
			}
		}
		#endregion
		
		#region Method Load
		/// <summary>
		/// Load the key's properties using the values from values dictionary.
		/// </summary>
		/// <param name="values"> This dictionary object is normaly returned from ToDictionary() call</param>
		public override void Load(System.Collections.IDictionary values)
		{
			// A null dictionary leaves every current value unchanged.
			if (values != null)
			{
				// A missing or null entry becomes zero instead of failing, so a partial dictionary
				// still loads. A value that cannot be converted to int makes the conversion or the
				// cast throw.
				InsId = values["InsId"] != null ? (int)EntityUtil.ChangeType(values["InsId"], typeof(int)) : (int)0;
				PngId = values["PngId"] != null ? (int)EntityUtil.ChangeType(values["PngId"], typeof(int)) : (int)0;
				ProId = values["ProId"] != null ? (int)EntityUtil.ChangeType(values["ProId"], typeof(int)) : (int)0;
				SttId = values["SttId"] != null ? (int)EntityUtil.ChangeType(values["SttId"], typeof(int)) : (int)0;
				SttCondition = values["SttCondition"] != null ? (int)EntityUtil.ChangeType(values["SttCondition"], typeof(int)) : (int)0;
				VersionId = values["VersionId"] != null ? (int)EntityUtil.ChangeType(values["VersionId"], typeof(int)) : (int)0;
			}
		}
		#endregion
		
		#region ToDictionary Method
		/// <summary>
		/// Returns the object to Hashtable. 
		/// </summary>
		/// <returns>An hashtable object where the key = column name and value = field value</returns>
		public override System.Collections.IDictionary ToDictionary()
		{
			// The key names here must match the names Load reads, so that Load(ToDictionary())
			// gives back the same six values.
			System.Collections.Hashtable values = new System.Collections.Hashtable();
			values.Add("InsId", InsId);
			values.Add("PngId", PngId);
			values.Add("ProId", ProId);
			values.Add("SttId", SttId);
			values.Add("SttCondition", SttCondition);
			values.Add("VersionId", VersionId);
			return values;
		}
		#endregion ToDictionary Method
		
		#region ToString Method
		/// <summary>
		/// Provides a string representation of the values of all the fields in the BprInstSubProStateKey object.
		/// </summary>
		/// <returns>A string representation of the current BprInstSubProStateKey object.</returns>
		public override string ToString() 
		{
			// Each field ends with a line break, including the last. For example, the first line
			// reads "InsId: 5".
			return string.Format("InsId: {0}{6}PngId: {1}{6}ProId: {2}{6}SttId: {3}{6}SttCondition: {4}{6}VersionId: {5}{6}", InsId, PngId, ProId, SttId, SttCondition, VersionId, System.Environment.NewLine);
		}
		#endregion

	}
}
