/*
 * Holds a public schema version constant for the ExtProp XML entities.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp {
	#pragma warning disable 1591
	public struct Declarations {
		
		public const string SchemaVersion = "";
	}
	#pragma warning restore 1591
}
