/*
 * Declares a single schema version string constant in this namespace.
 */
namespace Jalrevik.Common.Entities.KpiWizard
{
  public struct Declarations
  {
    public const string SchemaVersion = "";
  }
}
