namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;
    using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;
	
    /// <summary>
	/// Represents a record of the '<c>BpeInsState</c>' table.
	/// </summary>
    public interface IBpeInsState 
		
	{
        /// <summary> Gets or sets the value for the '<c>BisGuid</c>' field. </summary>
        string BisGuid {get;set;}

        /// <summary> Gets or sets the original value for the '<c>BisGuid</c>' field. </summary>
        string OriginalBisGuid {get;set;}
        
        /// <summary> Gets or sets the value for the '<c>BisInsId</c>' field. </summary>
        Nullable<int> BisInsId {get;set;}
        
        /// <summary> Gets or sets the value for the '<c>BisState</c>' field. </summary>
        bool BisState {get;set;}
        
        /// <summary>
        /// Creates a new <see cref="IBpeInsState"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBpeInsState"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
