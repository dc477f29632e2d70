#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{   
    /// <summary>
    /// A comparer you can use in a call to the Sort method of a TList collection.
    /// </summary>
	public class BprBusinessProcessComparer : IComparer<BprBusinessProcess>
	{
		#region Internal Data Members
		/// <summary>
		/// Defaults to the first enumeration value when the parameterless constructor is used.
		/// </summary>
		private BprBusinessProcessColumn whichComparison;
		#endregion
		
		#region Constructor
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public BprBusinessProcessComparer()
		{
			this.whichComparison = (BprBusinessProcessColumn)Enum.GetValues(typeof(BprBusinessProcessColumn)).GetValue(0);
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="column">One of <see cref="BprBusinessProcessColumn"/> values</param>
		public BprBusinessProcessComparer(BprBusinessProcessColumn column)
		{
			this.whichComparison = column;
		}
		
		#endregion
		
		#region IComparer<BprBusinessProcess> Members
		
		#region Equals
		///<summary>
		/// Determines whether the specified object instances are considered equal.
		///</summary>
		///<param name="a">The first <see cref="BprBusinessProcess"/> object to compare.</param>
		///<param name="b">The second <see cref="BprBusinessProcess"/> object to compare.</param>
		///<returns>true if the specified object instances are considered equal; otherwise, false.</returns>
		public bool Equals(BprBusinessProcess a, BprBusinessProcess b)
		{
			// Equality here means equal in the selected column only, not the whole entity.
			return this.Compare(a, b) == 0;
		}
		#endregion
		
		#region GetHashCode
		///<summary>
		///Returns a hash code for the specified object.
		///</summary>
		///<param name="entity">The <see cref="BprBusinessProcess"/> for which a hash code is to be returned.</param>
		///<returns>A hash code for the specified object.</returns>
		///<exception cref="ArgumentNullException">entity is a null reference.</exception>
		public int GetHashCode(BprBusinessProcess entity)
		{
			// Throws a null reference for a null entity.
			return entity.GetHashCode();
		}
 		#endregion
 		
		#region Compare
		/// <summary>
		/// Compares the two given types by the property named by <see cref="WhichComparison"/>.
		/// </summary>
		/// <param name="a">The first value to compare</param>
		/// <param name="b">The second value to compare</param>
		/// <returns>The result of the comparison.</returns>
		public int Compare(BprBusinessProcess a, BprBusinessProcess b)
		{
			// The comparer looks up the property by the enum name, so enum names must match
			// property names. A new comparer is created on every call.
			EntityPropertyComparer entityPropertyComparer = new EntityPropertyComparer(this.whichComparison.ToString());
			return entityPropertyComparer.Compare(a, b);
		}
		#endregion
		#endregion
		
		#region Properties
		
		/// <summary>
		/// One of the BprBusinessProcess Column enumeration values.
		/// </summary>
		public BprBusinessProcessColumn WhichComparison
		{
			get { return this.whichComparison; }
			set { this.whichComparison = value; }
		}

		#endregion
	}
}
