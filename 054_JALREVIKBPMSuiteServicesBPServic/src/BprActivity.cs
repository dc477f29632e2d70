#region Using Directives

using System;
using System.Security;
using System.Xml.Serialization;

using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;
#endregion Using Directives
namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// This is an entity class that defines the 'BprActivity' table.
	/// </summary>
	/// <remarks>
	/// The following Codesmith Template was used to generate BprActivity.<br/>
	/// Template Location:<br/>
	/// <blockquote>
	/// Generator/MyMeta/Templates/NetTiers/BusinessLogicLayer/EntityBase.cst<br/>
	/// </blockquote>
	/// </remarks>
	[Serializable]
	[CLSCompliant(true)]
	public class BprActivity : BprActivityBase
	{
  	  /// <summary>
  	  /// Initializes a new instance of the <see cref="BprActivity"/> class.
	  /// </summary>
		public BprActivity() : base()
		{
		}
	} // End Class
} // end namespace
