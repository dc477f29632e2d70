/*
 * Function data for a menu item's process settings: id, description, type id, remarks, version,
 * category, a Default flag, a vertical type and a package id.
 */
namespace BusinessEntities.BusinessProcess.TreeView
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
        public string TypeId
        {
            get; set;
        }
        public string Remarks
        {
            get; set;
        }
        public string Version
        {
            get; set;
        }
        public string Category
        {
            get; set;
        }
        public bool Default
        {
            get; set;
        }
        public string VerticalType
        {
            get; set;
        }
        /// <summary>
        /// PkgId is a string here, while PackageBE and FncPackageBE hold it as an int, so moving it
        /// between them needs parsing.
        /// </summary>
        public string PkgId
        {
            get; set;
        }
    }
}
