/*
 * Is the XML root OrganizationOperationalUnits and holds a flat sequence of
 * OrganizationOperationalUnit elements. All its members go through the
 * OrganizationOperationalUnitCollection property, which creates the list on first use, so Add,
 * Count, the indexer, Clear and enumeration all work on a fresh instance without setup.
 * GetEnumerator carries dispatch id -4, the standard COM enumerator id, so COM clients can iterate
 * the object as well as foreach.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit
{
	[System.Serializable()]
	[System.Xml.Serialization.XmlRoot(ElementName="OrganizationOperationalUnits", IsNullable=false)]
	public class OrganizationOperationalUnits
	{
								
						[System.Xml.Serialization.XmlElementAttribute(typeof(OrganizationOperationalUnit), ElementName="OrganizationOperationalUnit", IsNullable=false)]
						[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
						public OrganizationOperationalUnitCollection __OrganizationOperationalUnitCollection;
						
				[System.Runtime.InteropServices.DispId(-4)]
				public System.Collections.IEnumerator GetEnumerator()
				{
						return this.OrganizationOperationalUnitCollection.GetEnumerator();
				}
				
				public OrganizationOperationalUnit Add(OrganizationOperationalUnit obj)
				{
						return this.OrganizationOperationalUnitCollection.Add(obj);
				}
				
				[System.Xml.Serialization.XmlIgnore]
				public  OrganizationOperationalUnit this[int index]
				{
						get
						{
								return this.OrganizationOperationalUnitCollection[index];
						}
				}
				
				[System.Xml.Serialization.XmlIgnore]
				public int Count
				{
						get
						{
								return this.OrganizationOperationalUnitCollection.Count;
						}
				}
				
				public void Clear()
				{
						this.OrganizationOperationalUnitCollection.Clear();
				}
				
				/// <summary>
				/// Looks up the element first so it can be returned. An index out of range throws
				/// at this lookup. Removal then goes by value, so if the same instance appears
				/// twice, the first occurrence is removed.
				/// </summary>
				public  OrganizationOperationalUnit Remove(int index)
				{
						OrganizationOperationalUnit obj = this.OrganizationOperationalUnitCollection[index];
						this.OrganizationOperationalUnitCollection.Remove(obj);
						return obj;
				}
				
				/// <summary>
				/// Removes the first element equal to obj. An object that is not in the list is
				/// ignored.
				/// </summary>
				public void Remove (object obj)
				{
						this.OrganizationOperationalUnitCollection.Remove (obj);
				}
				
				[System.Xml.Serialization.XmlIgnore]
				public OrganizationOperationalUnitCollection OrganizationOperationalUnitCollection
				{
						get
						{
								if ((this.__OrganizationOperationalUnitCollection == null))
								{
										this.__OrganizationOperationalUnitCollection = new OrganizationOperationalUnitCollection();
								}
								return this.__OrganizationOperationalUnitCollection;
						}
						set
						{
								this.__OrganizationOperationalUnitCollection = value;
						}
				}
				
	}
}
