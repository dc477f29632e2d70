/*
 * Exposes SchemaVersion as a const, so referencing assemblies compile its value in.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit
{
	using System;
	
	public struct Declarations
	{
				public const System.String SchemaVersion = "";
	}
}
