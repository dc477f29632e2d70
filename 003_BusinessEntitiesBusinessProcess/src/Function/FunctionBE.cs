/*
 * Describes a function with a numeric id, a description and text fields for category, version,
 * vertical, remarks and definition, plus a TypeBE and a PackageBE that both start null.
 */
namespace BusinessEntities.BusinessProcess.Function
{
    public class FunctionBE
    {
        public int Id
        {
            get; set;
        }
        public string Description
        {
            get; set;
        }

        public TypeBE Type
        {
            get; set;
        }

        public string Category
        {
            get; set;
        }

        public string Version
        {
            get; set;
        }

        public PackageBE Package
        {
            get; set;
        }

        public string Vertical
        {
            get; set;
        }

        public string Remarks
        {
            get; set;
        }

        public string Definition
        {
            get; set;
        }
    }
}
