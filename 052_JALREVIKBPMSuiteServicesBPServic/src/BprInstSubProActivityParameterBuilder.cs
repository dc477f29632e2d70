#region Generated class
#region Using Directives

using System;
using JALREVIK.BPMSuite.Services.BPService.Entities;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	#region BprInstSubProActivityParameterBuilder
	/// <summary>
	/// The BprInstSubProActivityParameterBuilder class is intended to make dealing with creating Sql parameterized filter ui
	/// easier. The class utilizes the <see cref="ParameterizedSqlFilterBuilder"/> class for use in the filter and sort statements.
	/// </summary>
	[CLSCompliant(true)]
	public class BprInstSubProActivityParameterBuilder : ParameterizedSqlFilterBuilder<BprInstSubProActivityColumn>
	{
	#region Constructors

		/// <summary>
		///  Initializes a new instance of the BprInstSubProActivityParameterBuilder class.
		/// </summary>
		public BprInstSubProActivityParameterBuilder() : base() { }

		/// <summary>
		///  Initializes a new instance of the BprInstSubProActivityParameterBuilder class.
		/// </summary>
		public BprInstSubProActivityParameterBuilder(bool ignoreCase) : base(ignoreCase) { }
		/// <summary>
		///  Initializes a new instance of the BprInstSubProActivityParameterBuilder class.
		/// </summary>
		public BprInstSubProActivityParameterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }

	#endregion Constructors
	}
	#endregion BprInstSubProActivityParameterBuilder
}
#endregion Generated class
