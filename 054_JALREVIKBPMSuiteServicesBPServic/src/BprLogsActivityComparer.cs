using System;
using System.Collections;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// Represents a comparer class for comparing instances of the <see cref="BprLogsActivity"/> class.
	/// </summary>
	public class BprLogsActivityComparer : System.Collections.Generic.IComparer<BprLogsActivity>
	{
        #region Member Variables

        /// <summary>
        /// Column used for every comparison; the parameterless constructor sets the first
        /// column, LogId.
        /// </summary>
        BprLogsActivityColumn whichComparison;
        
        #endregion Member Variables
        
        #region Constructors
        
        /// <summary>
		/// Initializes a new instance of the <see cref="BprLogsActivityComparer"/> class.
		/// </summary>
		public BprLogsActivityComparer()
		{	
			this.whichComparison = BprLogsActivityColumn.LogId;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="BprLogsActivityComparer"/> class.
        /// </summary>
        /// <param name="column">One of the <see cref="BprLogsActivityColumn"/> enumeration values.</param>
        public BprLogsActivityComparer(BprLogsActivityColumn column)
        {
            // The column can still be changed later through WhichComparison, so one comparer can
            // be reused for several sort orders.
            whichComparison = column;
        }

        #endregion Constructors
        
        #region IEqualityComparer<BprLogsActivity> Interface

		/// <summary>
		/// Returns a value indicating whether two Entity instances are equivalent.
		/// </summary>
		/// <param name="a">An Entity to compare to b.</param>
		/// <param name="b">An Entity to compare to a.</param>
		/// <returns><c>true</c> if a and b are equivalent; otherwise, <c>false</c>.</returns>
        public bool Equals(BprLogsActivity a, BprLogsActivity b)
        {
			// Equality here means equal on the selected column only, so two different records with
			// the same value in that column count as equal.
			return Compare(a, b) == 0;
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <param name="entity">The <see cref="BprLogsActivity"/> instance.</param>
		/// <returns>A hash code for the current <see cref="Object"/>.</returns>
        public int GetHashCode(BprLogsActivity entity)
		{	
			// This hash uses the whole entity and not the selected column, so it can disagree with
			// Equals above; keep that in mind before using this comparer as a dictionary key
			// comparer.
			return entity.GetHashCode();
		}

		#endregion IEqualityComparer<BprLogsActivity> Interface
		
		#region IComparer<BprLogsActivity> Interface
        
		/// <summary>
		/// Compare is a method in the non-generic <see cref="System.Collections.IComparer"/> interface that takes in two objects and returns an
		/// integer indicating their order with respect to each other in the sort order.
		/// </summary>
		/// <param name="a">Represents an instance of <see cref="BprLogsActivity"/> to compare to b.</param>
		/// <param name="b">Represents an instance of <see cref="BprLogsActivity"/> to compare to a.</param>
		/// <returns>Less than zero if a is less than b. Zero if a equals b. Greater than zero if a is greater than b.</returns>
		public int Compare(BprLogsActivity a, BprLogsActivity b)
		{
			// The property is looked up by the enum member's name, so each BprLogsActivityColumn
			// member must keep the same name as an entity property. A new comparer is built on
			// every call, which costs something on each comparison during a sort.
			EntityPropertyComparer localComparer = 
				new EntityPropertyComparer(whichComparison.ToString());
				
			return localComparer.Compare(a, b);
		}

		#endregion IComparer<BprLogsActivity> Interface
        
		#region Public Properties
		
		/// <summary>
		/// Gets or sets the comparison column.
		/// </summary>
		/// <value>One of the <see cref="BprLogsActivityColumn"/> enumeration values.</value>
		public BprLogsActivityColumn WhichComparison
		{
			get { return whichComparison; }
			set { whichComparison = value; }
		}
		
		#endregion Public Properties
	}
}
