/*
 * Holds one organization, with its id, its description and its list of operational units, mapped
 * for XmlSerializer. The public double-underscore fields carry the XML mapping, and the same-named
 * XmlIgnore properties wrap them, so each value is serialized only once. The units are written as
 * repeated OperationalUnits elements directly under the organization, with no wrapping list
 * element.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit
{
	[System.Serializable()]
	[System.Xml.Serialization.XmlType(TypeName="OrganizationOperationalUnit")]
	public class OrganizationOperationalUnit
	{
						
			[System.Xml.Serialization.XmlElement(ElementName="OrgId", IsNullable=false, DataType="string")]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
			public System.String __OrgId;
									
			[System.Xml.Serialization.XmlElement(ElementName="OrgDescription", IsNullable=false, DataType="string")]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
			public System.String __OrgDescription;
						
						/// <summary>
						/// Because the attribute names an item type on a list field, the serializer
						/// writes one OperationalUnits element per item and reads them back into
						/// this collection.
						/// </summary>
						[System.Xml.Serialization.XmlElementAttribute(typeof(OperationalUnits), ElementName="OperationalUnits", IsNullable=false)]
						[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
						public OperationalUnitsCollection __OperationalUnitsCollection;
								
		[System.Xml.Serialization.XmlIgnore]
				public System.String OrgId
				{
						get
						{
								return this.__OrgId;
						}
						set
						{
								this.__OrgId = value;
						}
				}
				
				[System.Xml.Serialization.XmlIgnore]
				public System.String OrgDescription
				{
						get
						{
								return this.__OrgDescription;
						}
						set
						{
								this.__OrgDescription = value;
						}
				}
				
				/// <summary>
				/// Creates an empty collection the first time it is read, so callers can add units
				/// without a null check. The setter still accepts null, and the next read then
				/// replaces it with a new empty list.
				/// </summary>
				[System.Xml.Serialization.XmlIgnore]
				public OperationalUnitsCollection OperationalUnitsCollection
				{
						get
						{
								if ((this.__OperationalUnitsCollection == null))
								{
										this.__OperationalUnitsCollection = new OperationalUnitsCollection();
								}
								return this.__OperationalUnitsCollection;
						}
						set
						{
								this.__OperationalUnitsCollection = value;
						}
				}
				
	}
}
