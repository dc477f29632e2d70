using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections;

namespace JALREVIK.BPMSuite.Common.Entities.UserManagerOrgUoPerf
{
	#region OperationalUnitsCollection
	/// <summary>
	/// OperationalUnitsCollection represents a collection of OperationalUnits.
	/// </summary>
	[Serializable]
	[DataContract]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[XmlRoot(ElementName="OperationalUnitsCollection", IsNullable=false, Namespace="http://jalrevik.com/OperationalUnitsCollection/")]
	public class OperationalUnitsCollection : System.Collections.ArrayList 
	{
		/// <summary>
		/// Adds a OperationalUnits to the collection
		/// </summary>
		/// <param name="obj">OperationalUnits to add</param>
		/// <returns>OperationalUnits that was added</returns>
		public OperationalUnits Add( OperationalUnits obj )
		{
			// ArrayList.Add is used for its side effect only; its index result is dropped so the
			// caller gets back the same instance for chaining.
			base.Add(obj);

			return obj;
		}

		/// <summary>
		/// Adds a OperationalUnits to the end of the collection
		/// </summary>
		/// <returns>A new OperationalUnits</returns>
		public OperationalUnits Add()
		{
			// The new item is created with all fields null; its child collection is only created
			// when its property getter is first read.
			return Add( new OperationalUnits() );
		}

		/// <summary>
		/// Inserts a new OperationalUnits at a specified index in the collection.
		/// </summary>
		/// <param name="index">Index to insert at.</param>
		/// <param name="obj">OperationalUnits to insert.</param>
		public void Insert( int index, OperationalUnits obj )
		{
			// Index must lie between zero and Count inclusive, otherwise ArrayList throws
			// ArgumentOutOfRangeException; inserting at Count appends.
			base.Insert(index, obj);
		}

		/// <summary>
		/// Removes an OperationalUnits from the collection.
		/// </summary>
		/// <param name="obj">OperationalUnits to remove</param>
		public  void Remove(OperationalUnits obj)
		{
			// Removes only the first element equal to obj by Equals, which here is reference
			// equality; an absent or null item leaves the list unchanged without error.
			base.Remove(obj);
		}

		/// <summary>
		/// Gets or sets an item in the collection
		/// </summary>
		/// <param name="index">Index to retrieve from collection</param>
		[DataMember]
		[XmlElement(ElementName="this", IsNullable=false, Type=typeof( int ))]
		public new  OperationalUnits this[ int index]
		{
			get 
			{
				// The cast throws InvalidCastException if a non-OperationalUnits object was stored
				// through the untyped ArrayList members, since this indexer hides but does not
				// block them.
				return  (OperationalUnits)base[index];
			} 
			set 
			{
				// The setter does no type check, so any value, including null, can be stored here.
				base[index] =  value;
			}
		}

	}
	#endregion
	
	#region ProfilesCollection
	/// <summary>
	/// ProfilesCollection represents a collection of Profiles.
	/// </summary>
	[Serializable]
	[DataContract]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[XmlRoot(ElementName="ProfilesCollection", IsNullable=false, Namespace="http://jalrevik.com/ProfilesCollection/")]
	public class ProfilesCollection : System.Collections.ArrayList 
	{
		/// <summary>
		/// Adds a Profiles to the collection
		/// </summary>
		/// <param name="obj">Profiles to add</param>
		/// <returns>Profiles that was added</returns>
		public Profiles Add( Profiles obj )
		{
			// Returns the same instance that was passed in, not the index ArrayList reports, so
			// Add(x).ProfId can be set in one expression.
			base.Add(obj);

			return obj;
		}

		/// <summary>
		/// Adds a Profiles to the end of the collection
		/// </summary>
		/// <returns>A new Profiles</returns>
		public Profiles Add()
		{
			// The new Profiles starts with a null id and description.
			return Add( new Profiles() );
		}

		/// <summary>
		/// Inserts a new Profiles at a specified index in the collection.
		/// </summary>
		/// <param name="index">Index to insert at.</param>
		/// <param name="obj">Profiles to insert.</param>
		public void Insert( int index, Profiles obj )
		{
			// Valid indexes run from zero to Count; Count appends to the end.
			base.Insert(index, obj);
		}

		/// <summary>
		/// Removes an Profiles from the collection.
		/// </summary>
		/// <param name="obj">Profiles to remove</param>
		public  void Remove(Profiles obj)
		{
			// Only the first matching reference is removed; duplicates stay in the list.
			base.Remove(obj);
		}

		/// <summary>
		/// Gets or sets an item in the collection
		/// </summary>
		/// <param name="index">Index to retrieve from collection</param>
		[DataMember]
		[XmlElement(ElementName="this", IsNullable=false, Type=typeof( int ))]
		public new  Profiles this[ int index]
		{
			get 
			{
				// An element added through the base ArrayList API with another type makes this
				// cast throw.
				return  (Profiles)base[index];
			} 
			set 
			{
				base[index] =  value;
			}
		}

	}
	#endregion
	
	#region OrganizationsCollection
	/// <summary>
	/// OrganizationsCollection represents a collection of Organizations.
	/// </summary>
	[Serializable]
	[DataContract]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[XmlRoot(ElementName="OrganizationsCollection", IsNullable=false, Namespace="http://jalrevik.com/OrganizationsCollection/")]
	public class OrganizationsCollection : System.Collections.ArrayList 
	{
		/// <summary>
		/// Adds a Organizations to the collection
		/// </summary>
		/// <param name="obj">Organizations to add</param>
		/// <returns>Organizations that was added</returns>
		public Organizations Add( Organizations obj )
		{
			// Duplicates are accepted; nothing checks OrgId for uniqueness.
			base.Add(obj);

			return obj;
		}

		/// <summary>
		/// Adds a Organizations to the end of the collection
		/// </summary>
		/// <returns>A new Organizations</returns>
		public Organizations Add()
		{
			// Appends an empty Organizations whose OperationalUnitsCollection is created lazily on
			// first access.
			return Add( new Organizations() );
		}

		/// <summary>
		/// Inserts a new Organizations at a specified index in the collection.
		/// </summary>
		/// <param name="index">Index to insert at.</param>
		/// <param name="obj">Organizations to insert.</param>
		public void Insert( int index, Organizations obj )
		{
			// Throws ArgumentOutOfRangeException when index is negative or greater than Count.
			base.Insert(index, obj);
		}

		/// <summary>
		/// Removes an Organizations from the collection.
		/// </summary>
		/// <param name="obj">Organizations to remove</param>
		public  void Remove(Organizations obj)
		{
			base.Remove(obj);
		}

		/// <summary>
		/// Gets or sets an item in the collection
		/// </summary>
		/// <param name="index">Index to retrieve from collection</param>
		[DataMember]
		[XmlElement(ElementName="this", IsNullable=false, Type=typeof( Organizations ))]
		public new  Organizations this[ int index]
		{
			get 
			{
				// Casts back from object; entries of another type stored via ArrayList methods
				// throw here.
				return  (Organizations)base[index];
			} 
			set 
			{
				base[index] =  value;
			}
		}

	}
	#endregion
	
} // END NAMESPACE
