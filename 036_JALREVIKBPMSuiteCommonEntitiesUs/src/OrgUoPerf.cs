using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.InteropServices;
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerOrgUoPerf
{ 
	/// <summary>OrgUoPerf structure.</summary>
	[Serializable]
	[DataContract]
	[XmlRoot(ElementName="OrgUoPerf", IsNullable=false)]
	public class OrgUoPerf 
	{
		/// <summary>
		/// Returns an enumerator over the Organizations collection.
		/// </summary>
		[DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			// Reading the property creates an empty collection if none exists, so enumerating a
			// fresh OrgUoPerf yields nothing instead of failing on null.
			return OrganizationsCollection.GetEnumerator();
		}

		/// <summary>
		/// Adds a Organizations to the OrganizationsCollection
		/// </summary>
		/// <param name="obj">Organizations to add</param>
		/// <returns>Organizations that was added</returns>
		public Organizations Add(Organizations obj)
		{
			// Delegates to the typed Add, so the caller receives the same instance it passed in.
			return OrganizationsCollection.Add(obj);
		}


		/// <summary>
		/// The number of items in the Organizations collection.
		/// </summary>
		[XmlIgnore]
		[DataMember]
		[XmlElement(ElementName="Count", IsNullable=false)]
		public int Count
		{
			get
			{
				// Count is a derived value and its setter ignores any value; with no organizations it reports
				// zero after lazily creating the empty collection.
				return OrganizationsCollection.Count;
			}
			private set
			{
			}
		}


		/// <summary>
		/// Clears the Organizations collection
		/// </summary>
		public void Clear()
		{
			// Clear empties the existing collection instance rather than replacing it, so
			// references held elsewhere see the change.
			OrganizationsCollection.Clear();
		}


		/// <summary>
		/// Removes a Organizations at a specific index.
		/// </summary>
		/// <param name="index">Index to remove at.</param>
		/// <returns>The object that was removed</returns>
		public Organizations Remove( int index ) 
		{
			// The item is fetched first so it can be returned; an index outside zero to Count
			// minus one throws here before anything is removed.
			Organizations __t = OrganizationsCollection[index];
			// Removal goes by reference and takes the first match, so if the same instance appears
			// earlier in the list, that earlier slot is removed instead of the one at index.
			OrganizationsCollection.Remove( __t );
			return __t;
		}

		/// <summary>
		/// Removes an item from the Organizations collection.
		/// </summary>
		/// <param name="obj">Organizations to remove</param>
		public void Remove(object obj)
		{
			((System.Collections.ArrayList)OrganizationsCollection).Remove(obj);
		}
		
		/// <summary>
		/// Gets an item in the Organizations enumeration.
		/// </summary>
		/// <param name="index">Index to retrieve from the collection</param>
		/// <returns>Organizations at the index specified</returns>
		public Organizations this [ int index]
		{
			get 
			{
				// This indexer is read-only; replacing an item has to go through
				// OrganizationsCollection directly.
				return OrganizationsCollection[index];
			}
		}
		
        /// <summary>
        /// The XmlSerializer writes each item as a repeated Organizations element straight under
        /// OrgUoPerf, using this public field; the wrapping property is marked XmlIgnore so the
        /// list is not written twice.
        /// </summary>
        [XmlElement(Type=typeof(Organizations), ElementName="Organizations", IsNullable=false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public OrganizationsCollection __OrganizationsCollection;        
        /// <summary>Gets or sets OrganizationsCollection object.</summary>
        [XmlIgnore]
        [DataMember]
        [XmlElement(ElementName="OrganizationsCollection", IsNullable=false)]
        public OrganizationsCollection OrganizationsCollection 
        {
            get
            {
                // Lazy creation means the getter never returns null, but a serialized object that
                // had no organizations leaves the field null until it is read.
                if( __OrganizationsCollection == null ) { __OrganizationsCollection = new OrganizationsCollection(); }
                return __OrganizationsCollection;
            }
            // Assigning null is allowed; the next get replaces it with a new empty collection.
            set 
            {
                __OrganizationsCollection = value;
            }
        }
	}


	#region Organizations Class
	/// <summary>Organizations structure.</summary>
	[Serializable]
	[XmlType("Organizations")]
	[DataContract]
	public class Organizations 
	{
        /// <summary>
        /// XML output comes from these public fields, and the matching properties carry XmlIgnore;
        /// data contracts use the properties instead, so both need to be renamed together.
        /// </summary>
        [XmlElement(ElementName="OrgId", IsNullable=false, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.String __OrgId;        
        

        [XmlElement(ElementName="OrgDescription", IsNullable=false, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.String __OrgDescription;        
        
		

        /// <summary>
        /// Operational units are written as repeated OperationalUnits elements inside each
        /// Organizations element, with no wrapper element.
        /// </summary>
        [XmlElement(Type=typeof(OperationalUnits), ElementName="OperationalUnits", IsNullable=false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public OperationalUnitsCollection __OperationalUnitsCollection;        

	
        /// <summary>Gets or sets OrgId object.</summary>
        [XmlIgnore]
        [DataMember]
        public System.String OrgId 
        {
            get 
            {
                return __OrgId; 
            }
            set 
            {
                __OrgId = value;
            }
        }
        
        
        /// <summary>Gets or sets OrgDescription object.</summary>
        [XmlIgnore]
        [DataMember]
        public System.String OrgDescription 
        {
            get 
            {
                return __OrgDescription; 
            }
            set 
            {
                __OrgDescription = value;
            }
        }
        
        
        /// <summary>Gets or sets OperationalUnitsCollection object.</summary>
        [XmlIgnore]
        [DataMember]
        public OperationalUnitsCollection OperationalUnitsCollection 
        {
            get 
            {
                 // Never returns null, so callers can add units without checking; an empty list
                 // and a missing list look the same to readers.
                 if( __OperationalUnitsCollection == null ) { __OperationalUnitsCollection = new OperationalUnitsCollection(); }
                return __OperationalUnitsCollection; 
            }
            set 
            {
                __OperationalUnitsCollection = value;
            }
        }
        
        
	}
	#endregion
	

	#region OperationalUnits Class
	/// <summary>OperationalUnits structure.</summary>
	[Serializable]
	[XmlType("OperationalUnits")]
	[DataContract]
	public class OperationalUnits 
	{
        /// <summary>
        /// These fields are what XmlSerializer reads and writes; the properties below only expose
        /// them for data contracts.
        /// </summary>
        [XmlElement(ElementName="UoId", IsNullable=false, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.String __UoId;        
        

        [XmlElement(ElementName="UoDescription", IsNullable=false, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.String __UoDescription;        
        

        /// <summary>
        /// OrgUoDescription is a separate stored value; nothing here builds it from OrgDescription
        /// and UoDescription.
        /// </summary>
        [XmlElement(ElementName="OrgUoDescription", IsNullable=false, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.String __OrgUoDescription;        
        
		

        /// <summary>
        /// Profiles appear as repeated Profiles elements directly inside each OperationalUnits
        /// element.
        /// </summary>
        [XmlElement(Type=typeof(Profiles), ElementName="Profiles", IsNullable=false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ProfilesCollection __ProfilesCollection;        

	
        /// <summary>Gets or sets UoId object.</summary>
        [XmlIgnore]
        [DataMember]
        public System.String UoId 
        {
            get 
            {
                return __UoId; 
            }
            set 
            {
                __UoId = value;
            }
        }
        
        
        /// <summary>Gets or sets UoDescription object.</summary>
        [XmlIgnore]
        [DataMember]
        public System.String UoDescription 
        {
            get 
            {
                return __UoDescription; 
            }
            set 
            {
                __UoDescription = value;
            }
        }
        
        
        /// <summary>Gets or sets OrgUoDescription object.</summary>
        [XmlIgnore]
        [DataMember]
        public System.String OrgUoDescription 
        {
            get 
            {
                return __OrgUoDescription; 
            }
            set 
            {
                __OrgUoDescription = value;
            }
        }
        
        
        /// <summary>Gets or sets ProfilesCollection object.</summary>
        [XmlIgnore]
        [DataMember]
        public ProfilesCollection ProfilesCollection 
        {
            get 
            {
                 // Creates the list on first read, so a unit that came with no profiles returns an
                 // empty list instead of null.
                 if( __ProfilesCollection == null ) { __ProfilesCollection = new ProfilesCollection(); }
                return __ProfilesCollection; 
            }
            set 
            {
                __ProfilesCollection = value;
            }
        }
        
        
	}
	#endregion
	

	#region Profiles Class
	/// <summary>Profiles structure.</summary>
	[Serializable]
	[XmlType("Profiles")]
	[DataContract]
	public class Profiles 
	{
        /// <summary>
        /// The XML element names are set here, so renaming the fields does not change the XML.
        /// </summary>
        [XmlElement(ElementName="ProfId", IsNullable=false, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.String __ProfId;        
        

        [XmlElement(ElementName="ProfDescription", IsNullable=false, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.String __ProfDescription;        
        

	
        /// <summary>Gets or sets ProfId object.</summary>
        [XmlIgnore]
        [DataMember]
        public System.String ProfId 
        {
            get 
            {
                return __ProfId; 
            }
            set 
            {
                __ProfId = value;
            }
        }
        
        
        /// <summary>Gets or sets ProfDescription object.</summary>
        [XmlIgnore]
        [DataMember]
        public System.String ProfDescription 
        {
            get 
            {
                return __ProfDescription; 
            }
            set 
            {
                __ProfDescription = value;
            }
        }
        
        
	}
	#endregion
	
	/// <summary>
	/// SchemaVersion is a compile-time constant, so assemblies that use it keep the value they were
	/// built with until they are recompiled.
	/// </summary>
	public struct Declarations
	{
		public const string SchemaVersion = "";
		
	}
} // END NAMESPACE
