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
	public class BprLogsActivityKey : EntityKeyBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BprLogsActivityKey"/> class.
		/// </summary>
		public BprLogsActivityKey()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprLogsActivityKey"/> class.
		/// </summary>
		/// <param name="entity">An instance of <see cref="BprLogsActivityBase"/> that 
		/// represents the data that the new instance of the 
		/// <see cref="BprLogsActivityKey"/> class is to contain.</param>
		public BprLogsActivityKey(BprLogsActivityBase entity)
		{
			// The entity is attached before LogId is set, so the LogId setter below writes the
			// same value back into the entity; that write is a no-op because the value is
			// unchanged.
			Entity = entity;
			
			if (entity != null)
			{
				this.LogId = entity.LogId;
			}
		}
		
		/// <summary>
		/// Initializes an instance of the <see cref="BprLogsActivityKey"/> class.
		/// </summary>
		public BprLogsActivityKey(int logId)
		{
			// Without an attached entity this key only stores the number and changes no record.
			this.LogId = logId;
		}
	
		/// <summary>
		/// Gets or sets the entity object that the key is created from.
		/// </summary>
		/// <value>The object that was used to initialize this key.</value>
		public BprLogsActivityBase Entity 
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
				// A missing or null "LogId" entry loads as 0. Any other value goes through
				// EntityUtil.ChangeType, so a string such as "42" is accepted as 42.
				this.LogId = (values["LogId"] != null) ? ((int) EntityUtil.ChangeType(values["LogId"], typeof(int))) : (int) 0;
			}
		}
		
		/// <summary>
		/// When overridden in a derived class, converts this key's properties into a dictionary;
		/// </summary>
		public override IDictionary ToDictionary()
		{
			Hashtable values = new Hashtable();
			
			// The dictionary key text "LogId" must match the one Load reads.
			values.Add("LogId", this.LogId);
			
			return values;
		}
		
		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
		public override string ToString()
		{
			string propertyValues = "";
	
			propertyValues += "LogId: " + this.LogId + System.Environment.NewLine;
			
			return propertyValues;
		}

		/// <summary>
		/// Gets or sets the LogId property. PK
		/// </summary>
		/// <value>The LogId.</value>
		public int LogId
		{
			get { return _logId; }

			set
			{
				// While an entity is attached, setting the key also rewrites the entity's LogId,
				// so the key and the record stay in step.
				if (this.Entity != null)
				{
					this.Entity.LogId = value;
				}
			
				_logId = value;
			}

		}

		#region Private Instance Fields
		
		private BprLogsActivityBase _entity;
		
		#region LogId

		private int _logId;
		
		#endregion LogId	

		#endregion Private Instance Fields
	}
}
