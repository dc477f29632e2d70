using System;
using System.Collections;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// Represents the primary key for records in the table.
	/// </summary>
	[Serializable, CLSCompliant(true)]
	public class BprStateKey : EntityKeyBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BprStateKey"/> class.
		/// </summary>
		public BprStateKey()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprStateKey"/> class.
		/// </summary>
		/// <param name="entity">An instance of <see cref="BprStateBase"/> that 
		/// represents the data that the new instance of the 
		/// <see cref="BprStateKey"/> class is to contain.</param>
		public BprStateKey(BprStateBase entity)
		{
			// The entity is attached first, so each setter below also writes its value back into
			// the entity. The values are unchanged, so those setters return early.
			Entity = entity;
			
			if (entity != null)
			{
				this.PngId = entity.PngId;
				this.ProId = entity.ProId;
				this.SttId = entity.SttId;
				this.VersionId = entity.VersionId;
			}
		}
		
		/// <summary>
		/// Initializes an instance of the <see cref="BprStateKey"/> class.
		/// </summary>
		public BprStateKey(int pngId, int proId, int sttId, int versionId)
		{
			// With no entity attached, these values are stored in the key only.
			this.PngId = pngId;
			this.ProId = proId;
			this.SttId = sttId;
			this.VersionId = versionId;
		}
	
		/// <summary>
		/// Gets or sets the entity object that the key is created from.
		/// </summary>
		/// <value>The object that was used to initialize this key.</value>
		public BprStateBase Entity 
		{
			get { return _entity; }
			set { _entity = value; }
		}
		
		/// <summary>
		/// When overridden in a derived class, loads the values from the dictionary into the key's properties.
		/// </summary>
		public override void Load(IDictionary values)
		{
			if (values != null)
			{
				// A missing or null entry becomes 0. Other values are converted through
				// EntityUtil.ChangeType, so "7" loads as 7.
				this.PngId = (values["PngId"] != null) ? ((int) EntityUtil.ChangeType(values["PngId"], typeof(int))) : (int) 0;
				this.ProId = (values["ProId"] != null) ? ((int) EntityUtil.ChangeType(values["ProId"], typeof(int))) : (int) 0;
				this.SttId = (values["SttId"] != null) ? ((int) EntityUtil.ChangeType(values["SttId"], typeof(int))) : (int) 0;
				this.VersionId = (values["VersionId"] != null) ? ((int) EntityUtil.ChangeType(values["VersionId"], typeof(int))) : (int) 0;
			}
		}
		
		/// <summary>
		/// When overridden in a derived class, converts this key's properties into a dictionary;
		/// </summary>
		public override IDictionary ToDictionary()
		{
			Hashtable values = new Hashtable();
			
			// These key names must match the ones that Load reads.
			values.Add("PngId", this.PngId);
			values.Add("ProId", this.ProId);
			values.Add("SttId", this.SttId);
			values.Add("VersionId", this.VersionId);
			
			return values;
		}
		
		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
		public override string ToString()
		{
			string propertyValues = "";
	
			propertyValues += "PngId: " + this.PngId + System.Environment.NewLine;
			propertyValues += "ProId: " + this.ProId + System.Environment.NewLine;
			propertyValues += "SttId: " + this.SttId + System.Environment.NewLine;
			propertyValues += "VersionId: " + this.VersionId + System.Environment.NewLine;
			
			return propertyValues;
		}

		/// <summary>
		/// Gets or sets the PngId property. PK
		/// </summary>
		/// <value>The PngId.</value>
		public int PngId
		{
			get { return _pngId; }

			set
			{
				// Setting a key part while an entity is attached updates that entity's column as
				// well. That fires its column events and can mark it Changed.
				if (this.Entity != null)
				{
					this.Entity.PngId = value;
				}
			
				_pngId = value;
			}

		}

		/// <summary>
		/// Gets or sets the ProId property. PK
		/// </summary>
		/// <value>The ProId.</value>
		public int ProId
		{
			get { return _proId; }

			set
			{
				if (this.Entity != null)
				{
					this.Entity.ProId = value;
				}
			
				_proId = value;
			}

		}

		/// <summary>
		/// Gets or sets the SttId property. PK
		/// </summary>
		/// <value>The SttId.</value>
		public int SttId
		{
			get { return _sttId; }

			set
			{
				if (this.Entity != null)
				{
					this.Entity.SttId = value;
				}
			
				_sttId = value;
			}

		}

		/// <summary>
		/// Gets or sets the VersionId property. PK
		/// </summary>
		/// <value>The VersionId.</value>
		public int VersionId
		{
			get { return _versionId; }

			set
			{
				if (this.Entity != null)
				{
					this.Entity.VersionId = value;
				}
			
				_versionId = value;
			}

		}

		#region Private Instance Fields
		
		private BprStateBase _entity;
		
		#region PngId

		private int _pngId;
		
		#endregion PngId	
		#region ProId

		private int _proId;
		
		#endregion ProId	
		#region SttId

		private int _sttId;
		
		#endregion SttId	
		#region VersionId

		private int _versionId;
		
		#endregion VersionId	

		#endregion Private Instance Fields
	}
}
