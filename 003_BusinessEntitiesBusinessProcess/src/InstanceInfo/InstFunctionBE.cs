/*
 * Function data under an instance profile: id, description, text fields, a Key, a package id
 * wrapper and two object-typed slots.
 */
using System;

namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    public class InstFunctionBE
    {
        public int Id
        {
            get; set;
        }

        public string Description
        {
            get; set;
        }
        public string type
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
        /// <summary>
        /// This is a short here, while the TreeView FunctionBE uses a bool for Default.
        /// </summary>
        public short Default
        {
            get; set;
        }
        public string TypeVertical
        {
            get; set;
        }
        /// <summary>
        /// Image and Definition are typed as object, so callers must cast them back to whatever
        /// type was stored.
        /// </summary>
        public Object Image
        {
            get; set;
        }
        public Object Definition
        {
            get; set;
        }

        public string Key
        {
            get; set;
        }

        public FncPackageBE Package
        {
            get; set;
        }
    }
}
