#region Using Directives

using System;
using System.Data.SqlTypes;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;

#endregion
namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	#region BprInstSubProActivityFilterBuilder

	/// <summary>
	/// The BprInstSubProActivityFilterBuilder class is intended to make dealing with creating Sql filter ui
	/// easier. The class utilizes the <see cref="SqlFilterBuilder"/> class for use in the filter and sort statements.
	/// </summary>
	[CLSCompliant(true)]
	public class BprInstSubProActivityFilterBuilder : SqlFilterBuilder<BprInstSubProActivityColumn>
	{
	#region Constructors

		/// <summary>
		///  Initializes a new instance of the BprInstSubProActivityFilterBuilder class.
		/// </summary>
		public BprInstSubProActivityFilterBuilder() : base() { }

		/// <summary>
		///  Initializes a new instance of the BprInstSubProActivityFilterBuilder class.
		/// </summary>
		public BprInstSubProActivityFilterBuilder(bool ignoreCase) : base(ignoreCase) { }
		/// <summary>
		///  Initializes a new instance of the BprInstSubProActivityFilterBuilder class.
		/// </summary>
		public BprInstSubProActivityFilterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }

	#endregion Constructors
	}
	#endregion BprInstSubProActivityFilterBuilder
}
