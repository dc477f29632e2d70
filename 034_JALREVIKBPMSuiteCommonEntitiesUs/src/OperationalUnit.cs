/*
 * Holds one operational unit (an id, a description and a binary definition) in a form that
 * XmlSerializer can read and write. XmlSerializer reads and writes the public double-underscore
 * fields, which carry the XmlElement attributes. The same-named properties are marked XmlIgnore
 * and only pass values to and from those fields, so each value appears as one element.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit
{
	/// <remarks/>
	[XmlType(TypeName = "OperationalUnit")]
	[Serializable()]
	public class OperationalUnit
	{
		/// <remarks/>
		[XmlElement(ElementName = "UoId", IsNullable = false, DataType = "string")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string __UoId;

		/// <remarks/>
		[XmlIgnore]
		public string UoId
		{
			set
			{
				__UoId = value;
			}
			get
			{
				return __UoId;
			}
		}

		/// <remarks/>
		[XmlElement(ElementName = "UoDescription", IsNullable = false, DataType = "string")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string __UoDescription;

		/// <remarks/>
		[XmlIgnore]
		public string UoDescription
		{
			set
			{
				__UoDescription = value;
			}
			get
			{
				return __UoDescription;
			}
		}

		/// <remarks/>
		[XmlElement(ElementName = "UoDefinition", IsNullable = false, DataType = "base64Binary")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public byte[] __UoDefinition;

		/// <remarks/>
		[XmlIgnore]
		public byte[] UoDefinition
		{
			set
			{
				// Stores the caller's array reference itself, so later changes to that array also
				// change what gets serialized.
				__UoDefinition = value;
			}
			get
			{
				return __UoDefinition;
			}
		}
	}

	/// <remarks/>
	public struct Declarations
	{
		public const string SchemaVersion = "";
	}
}
