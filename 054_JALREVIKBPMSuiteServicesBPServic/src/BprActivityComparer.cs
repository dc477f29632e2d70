using System.Collections.Generic;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	#region BprActivityComparer

	/// <summary>
	///  This class is used to compare two BprActivity instances based on 
	/// the properties specified in the BprActivityColumn.
	/// This type is typically used when calling .Sort() or .BinarySearch() extension
	/// methods, allowing the caller to specify the properties that are to be used in 
	/// the comparison.
	/// </summary>
	public class BprActivityComparer : IComparer<BprActivity>
	{
		/// <summary>
		/// Defaults to the first enum member, PngId, when the parameterless constructor is used.
		/// </summary>
		private BprActivityColumn whichComparison;
		/// <summary>
		/// Initializes a new instance of the <see cref="BprActivityComparer"/> class.
		/// </summary>
		public BprActivityComparer()
		{
			this.whichComparison = BprActivityColumn.PngId;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprActivityComparer"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		public BprActivityComparer(BprActivityColumn column)
		{
			this.whichComparison = column;
		}

		/// <summary>
		/// Compares to.
		/// </summary>
		/// <param name="a">An entity to compare.</param>
		/// <param name="b">An entity to compare.</param>
		public bool Equals(BprActivity a, BprActivity b)
		{
			// Equality here means equal on the single chosen column, not on the whole entity.
			return Compare(a, b) == 0;
		}
		
		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns>An int.</returns>
		public int GetHashCode(BprActivity entity)
		{
			// Uses the whole-entity hash even though Equals compares only one column.
			return entity.GetHashCode();
		}

		/// <summary>
		/// Compares to.
		/// </summary>
		/// <param name="a">An entity to compare.</param>
		/// <param name="b">An entity to compare.</param>
		public int Compare(BprActivity a, BprActivity b)
		{
			// A new comparer is built on every call, using the column's enum name as the property
			// name.
			EntityPropertyComparer c = new EntityPropertyComparer(this.whichComparison.ToString());
			return c.Compare(a, b);
		}
		
		#region Properties

		/// <summary>
		/// Gets or sets the BprActivity column to compare anything by.
		/// </summary>
		/// <value>The BprActivity column.</value>
		public BprActivityColumn WhichComparison
		{
			get { return whichComparison; }
			set { whichComparison = value; }
		}

		#endregion
	}
	#endregion
}
