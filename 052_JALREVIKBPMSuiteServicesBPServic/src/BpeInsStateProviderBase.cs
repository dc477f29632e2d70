using System;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	/// <summary>
	/// The customizable part of the BpeInsState provider (missing from the first commit); all
	/// members come from BpeInsStateProviderBaseCore.
	/// </summary>
	public abstract class BpeInsStateProviderBase : BpeInsStateProviderBaseCore
	{
	}
}
