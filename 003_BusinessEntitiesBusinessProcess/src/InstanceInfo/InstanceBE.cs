/*
 * A process instance in detail: id, description, the UserInt string, start and due times, two
 * attribute lists, the tree-view process it belongs to, its activity, and a flag for searching
 * historic data.
 */
namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    using BusinessEntities.BusinessProcess.TreeView;
    using System;

    public class InstanceBE
    {
        public int InsId
        {
            get; set;
        }
        public string Description
        {
            get; set;
        }
        public string UserInt
        {
            get; set;
        }
        public DateTime DateInit
        {
            get; set;
        }
        /// <summary>
        /// DateDue is not nullable, so an unset due time reads as DateTime.MinValue.
        /// </summary>
        public DateTime DateDue
        {
            get; set;
        }

        public AtributesBE Atributes
        {
            get; set;
        }

        public AtributesDSGBE AtributesDSG
        {
            get; set;
        }

        public BusinessProcessBE BusinessProcessData
        {
            get; set;
        }

        public ActivityInstBE Activity
        {
            get; set;
        }

        public Boolean FindInHistoric
        {
            get; set;
        }
    }
}
