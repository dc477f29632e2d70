#region Using Directives

using System;

#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Entities 
{
	/// <summary>
	/// This type represents a business entity in the database that can be manipulated       
	/// and persisted.                                                                        
	/// This class contains the customizable portion of the business entity class             
	/// which is associated with the <see cref="BprLogsActivity"/> type.                                                  
	/// It is recommended only to modify this class and note that this class might            
	/// be overwritten after some changes.  
	/// </summary>
	[Serializable()]
	public partial class BprLogsActivity : BprLogsActivityBase
	{
	}
}
