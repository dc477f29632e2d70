/*
 * Gives an ArrayList typed Add, Insert, Remove and indexer members for
 * OrganizationOperationalUnit, and it serves as the list that OrganizationOperationalUnits
 * serializes. Each member casts or forwards to the base list. The inherited untyped methods still
 * take any object, which the indexer getter then fails to cast.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit
{
	[System.Serializable()]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
	public class OrganizationOperationalUnitCollection :System.Collections.ArrayList
	{
				public OrganizationOperationalUnit Add(OrganizationOperationalUnit obj)
				{
						base.Add(obj);
						return obj;
				}
				
				public OrganizationOperationalUnit Add()
				{
						return this.Add(new OrganizationOperationalUnit());
				}
				
				public void Insert(int index, OrganizationOperationalUnit obj)
				{
						base.Insert(index, obj);
				}
				
				public void Remove(OrganizationOperationalUnit obj)
				{
						base.Remove(obj);
				}
				
				public new OrganizationOperationalUnit this[int index]
				{
						get
						{
								return (OrganizationOperationalUnit) base[index];
						}
						set
						{
								base[index] = value;
						}
				}
				
	}
}
