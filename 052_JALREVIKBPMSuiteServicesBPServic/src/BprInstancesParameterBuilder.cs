#region Using Directives
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	#region BprInstancesParameterBuilder
	
	///<summary>
	///Strongly-typed collection of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> objects.
	///</summary>
	[CLSCompliant(true)]
	public class BprInstancesParameterBuilder : ParameterizedSqlFilterBuilder<JALREVIK.BPMSuite.Services.BPService.Entities.BprInstancesColumn>
	{		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstancesParameterBuilder"/> class.
		/// </summary>
		public BprInstancesParameterBuilder() : base() {}
        
		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstancesParameterBuilder"/> class.
		/// </summary>
        /// <param name="ignoreCase"><see langword="true"/> to ignore case; <see langword="false"/> otherwise.</param>
		public BprInstancesParameterBuilder(bool ignoreCase) : base(ignoreCase) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstancesParameterBuilder"/> class.
		/// </summary>
        /// <param name="useAnd">if set to <c>true</c> [use and].</param>
        /// <param name="ignoreCase"><see langword="true"/> to ignore case; <see langword="false"/> otherwise.</param>
		public BprInstancesParameterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}

		#endregion Constructors
	}
	#endregion BprInstancesParameterBuilder
} // end namespace
