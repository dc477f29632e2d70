#region Using Directives

using System;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using System.Diagnostics;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;

#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// Represents an instance of a Process corresponding to a diagram
	/// </summary>
	[Serializable]
	[System.CLSCompliant(true)]
	public class BprInstances : BprInstancesBase
	{
		#region Constructors
		/// <summary>
		///  Initializes a new instance of the <see cref="BprInstances"/> class.
		/// </summary>
		public BprInstances() : base()
		{
		}
		#endregion
		
	}
}
