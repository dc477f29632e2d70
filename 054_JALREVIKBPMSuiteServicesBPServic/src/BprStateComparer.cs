using System;
using System.Collections;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// Represents a comparer class for comparing instances of the <see cref="BprState"/> class.
	/// </summary>
	public class BprStateComparer : System.Collections.Generic.IComparer<BprState>
	{
        #region Member Variables

        /// <summary>
        /// The default column applies until one is given through the constructor or
        /// WhichComparison.
        /// </summary>
        BprStateColumn whichComparison;
        
        #endregion Member Variables
        
        #region Constructors
        
        /// <summary>
		/// Initializes a new instance of the <see cref="BprStateComparer"/> class.
		/// </summary>
		public BprStateComparer()
		{	
			this.whichComparison = BprStateColumn.PngId;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="BprStateComparer"/> class.
        /// </summary>
        /// <param name="column">One of the <see cref="BprStateColumn"/> enumeration values.</param>
        public BprStateComparer(BprStateColumn column)
        {
            whichComparison = column;
        }

        #endregion Constructors
        
        #region IEqualityComparer<BprState> Interface

		/// <summary>
		/// Returns a value indicating whether two Entity instances are equivalent.
		/// </summary>
		/// <param name="a">An Entity to compare to b.</param>
		/// <param name="b">An Entity to compare to a.</param>
		/// <returns><c>true</c> if a and b are equivalent; otherwise, <c>false</c>.</returns>
        public bool Equals(BprState a, BprState b)
        {
			// Equal here means equal on the selected column only, not on the whole record.
			return Compare(a, b) == 0;
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <param name="entity">The <see cref="BprState"/> instance.</param>
		/// <returns>A hash code for the current <see cref="Object"/>.</returns>
        public int GetHashCode(BprState entity)
		{	
			// This hashes the whole record, so it can differ for two entities that Equals treats
			// as the same.
			return entity.GetHashCode();
		}

		#endregion IEqualityComparer<BprState> Interface
		
		#region IComparer<BprState> Interface
        
		/// <summary>
		/// Compare is a method in the non-generic <see cref="System.Collections.IComparer"/> interface that takes in two objects and returns an
		/// integer indicating their order with respect to each other in the sort order.
		/// </summary>
		/// <param name="a">Represents an instance of <see cref="BprState"/> to compare to b.</param>
		/// <param name="b">Represents an instance of <see cref="BprState"/> to compare to a.</param>
		/// <returns>Less than zero if a is less than b. Zero if a equals b. Greater than zero if a is greater than b.</returns>
		public int Compare(BprState a, BprState b)
		{
			// The property is looked up by the enum member's name, so each member must match a
			// BprState property name. A new comparer is created on every comparison.
			EntityPropertyComparer localComparer = 
				new EntityPropertyComparer(whichComparison.ToString());
				
			return localComparer.Compare(a, b);
		}

		#endregion IComparer<BprState> Interface
        
		#region Public Properties
		
		/// <summary>
		/// Gets or sets the comparison column.
		/// </summary>
		/// <value>One of the <see cref="BprStateColumn"/> enumeration values.</value>
		public BprStateColumn WhichComparison
		{
			get { return whichComparison; }
			set { whichComparison = value; }
		}
		
		#endregion Public Properties
	}
}
