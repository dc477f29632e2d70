using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;

#region Using Directives

#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	#region BprTrxIdSeedParameterBuilder
	
	///<summary>
	///Strongly-typed collection of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> objects.
	///</summary>
	[CLSCompliant(true)]
	public class BprTrxIdSeedParameterBuilder : ParameterizedSqlFilterBuilder<JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeedColumn>
	{		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprTrxIdSeedParameterBuilder"/> class.
		/// </summary>
		public BprTrxIdSeedParameterBuilder() : base() {}
        
		/// <summary>
		/// Initializes a new instance of the <see cref="BprTrxIdSeedParameterBuilder"/> class.
		/// </summary>
        /// <param name="ignoreCase"><see langword="true"/> to ignore case; <see langword="false"/> otherwise.</param>
		public BprTrxIdSeedParameterBuilder(bool ignoreCase) : base(ignoreCase) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprTrxIdSeedParameterBuilder"/> class.
		/// </summary>
        /// <param name="useAnd">if set to <c>true</c> [use and].</param>
        /// <param name="ignoreCase"><see langword="true"/> to ignore case; <see langword="false"/> otherwise.</param>
		public BprTrxIdSeedParameterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}

		#endregion Constructors
	}
	#endregion BprTrxIdSeedParameterBuilder
} // end namespace
