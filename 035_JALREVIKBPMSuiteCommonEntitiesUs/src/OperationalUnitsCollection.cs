/*
 * Gives an ArrayList typed Add, Insert, Remove and indexer members for OperationalUnits, and each
 * one forwards to the base list. The inherited untyped methods still accept any object, and the
 * indexer getter then throws InvalidCastException for it.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit
{
	[System.Serializable()]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
	public class OperationalUnitsCollection :System.Collections.ArrayList
	{
				public OperationalUnits Add(OperationalUnits obj)
				{
						base.Add(obj);
						return obj;
				}
				
				/// <summary>
				/// Appends a new empty unit and returns it, so the caller can fill it in place.
				/// </summary>
				public OperationalUnits Add()
				{
						return this.Add(new OperationalUnits());
				}
				
				public void Insert(int index, OperationalUnits obj)
				{
						base.Insert(index, obj);
				}
				
				public void Remove(OperationalUnits obj)
				{
						base.Remove(obj);
				}
				
				public new OperationalUnits this[int index]
				{
						get
						{
								return (OperationalUnits) base[index];
						}
						set
						{
								base[index] = value;
						}
				}
				
	}
}
