#region Using Directives
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	#region BprInstancesFilterBuilder
	
	///<summary>
	///Strongly-typed collection of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> objects.
	///</summary>
	[CLSCompliant(true)]
	public class BprInstancesFilterBuilder : SqlFilterBuilder<JALREVIK.BPMSuite.Services.BPService.Entities.BprInstancesColumn>
	{		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstancesFilterBuilder"/> class.
		/// </summary>
		public BprInstancesFilterBuilder() : base() {}
        
		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstancesFilterBuilder"/> class.
		/// </summary>
        /// <param name="ignoreCase"><see langword="true"/> to ignore case; <see langword="false"/> otherwise.</param>
		public BprInstancesFilterBuilder(bool ignoreCase) : base(ignoreCase) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstancesFilterBuilder"/> class.
		/// </summary>
        /// <param name="useAnd">if set to <c>true</c> [use and].</param>
        /// <param name="ignoreCase"><see langword="true"/> to ignore case; <see langword="false"/> otherwise.</param>
		public BprInstancesFilterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}

		#endregion Constructors
	}
	
	#endregion BprInstancesFilterBuilder
} // end namespace
