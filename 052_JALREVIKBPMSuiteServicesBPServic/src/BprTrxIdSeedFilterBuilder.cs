using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	#region BprTrxIdSeedFilterBuilder
	
	///<summary>
	///Strongly-typed collection of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> objects.
	///</summary>
	[CLSCompliant(true)]
	public class BprTrxIdSeedFilterBuilder : SqlFilterBuilder<JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeedColumn>
	{		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprTrxIdSeedFilterBuilder"/> class.
		/// </summary>
		public BprTrxIdSeedFilterBuilder() : base() {}
        
		/// <summary>
		/// Initializes a new instance of the <see cref="BprTrxIdSeedFilterBuilder"/> class.
		/// </summary>
        /// <param name="ignoreCase"><see langword="true"/> to ignore case; <see langword="false"/> otherwise.</param>
		public BprTrxIdSeedFilterBuilder(bool ignoreCase) : base(ignoreCase) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprTrxIdSeedFilterBuilder"/> class.
		/// </summary>
        /// <param name="useAnd">if set to <c>true</c> [use and].</param>
        /// <param name="ignoreCase"><see langword="true"/> to ignore case; <see langword="false"/> otherwise.</param>
		public BprTrxIdSeedFilterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}

		#endregion Constructors
	}
	
	#endregion BprTrxIdSeedFilterBuilder
} // end namespace
