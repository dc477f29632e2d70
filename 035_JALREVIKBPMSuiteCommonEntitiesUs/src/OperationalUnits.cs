/*
 * Holds one operational unit as two strings, UoId and UoDescription, which XmlSerializer writes as
 * child elements of those names. The public double-underscore fields carry the XML mapping, and
 * the same-named properties are marked XmlIgnore so each value is written only once. The
 * properties read and write the fields directly, with no checks.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit
{
	[System.Serializable()]
	[System.Xml.Serialization.XmlType(TypeName="OperationalUnits")]
	public class OperationalUnits
	{
						
			[System.Xml.Serialization.XmlElement(ElementName="UoId", IsNullable=false, DataType="string")]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
			public System.String __UoId;
									
			[System.Xml.Serialization.XmlElement(ElementName="UoDescription", IsNullable=false, DataType="string")]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
			public System.String __UoDescription;
								
		[System.Xml.Serialization.XmlIgnore]
				public System.String UoId
				{
						get
						{
								return this.__UoId;
						}
						set
						{
								this.__UoId = value;
						}
				}
				
				[System.Xml.Serialization.XmlIgnore]
				public System.String UoDescription
				{
						get
						{
								return this.__UoDescription;
						}
						set
						{
								this.__UoDescription = value;
						}
				}
				
	}
}
