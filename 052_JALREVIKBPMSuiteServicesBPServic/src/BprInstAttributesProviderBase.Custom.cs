using System;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	/// <summary>
	/// The customizable part of the BprInstAttributes provider (missing from the first commit); all
	/// members come from BprInstAttributesProviderBaseCore.
	/// </summary>
	public abstract class BprInstAttributesProviderBase : BprInstAttributesProviderBaseCore
	{
	}
}
