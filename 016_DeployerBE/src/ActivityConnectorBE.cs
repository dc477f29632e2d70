/*
 * Plain data holder for an activity's connector values, with no logic of its own.
 */
using System;


namespace Deployer.BE
{
    public class ActivityConnectorBE
    {
        public int ActivityId { get; set;  }
        public string ConnectorDescription { get; set; }
        public string ConnectorPage { get; set; }
        public bool IsMobile { get; set; }
        /// <summary>
        /// May hold null; ActivityId cannot.
        /// </summary>
        public Nullable<int> ConnectorId { get; set; }
        public string ConnectorBPNodeDefinition { get; set; }
    }

}
