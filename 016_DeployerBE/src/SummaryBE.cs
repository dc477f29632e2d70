/*
 * Holds a status and message pair for each of six outcomes, with no logic of its own.
 */
using System;

namespace Deployer.BE
{
    public class SummaryBE
    {
        /// <summary>
        /// A nullable bool has three states, null, true and false, so an unset status differs from
        /// false. Every status here starts as null.
        /// </summary>
        public Nullable<bool> WebConfigStatus { get; set; }
        public string WebConfigMessage { get; set; }
        public Nullable<bool> CopyFilesToTargetPathStatus { get; set; }
        public string CopyFilesToTargetPathMessage { get; set; }
        public Nullable<bool> CreateWebSiteStatus { get; set; }
        public string CreateWebSiteMessage { get; set; }
        public Nullable<bool> RunDataBaseScriptStatus { get; set; }
        public string RunDataBaseScriptMessage { get; set; }
        public Nullable<bool> CreateConnectorsStatus { get; set; }
        public string CreateConnectorsMessage { get; set; }
        public Nullable<bool> SyncProcessStatus { get; set; }
        public string SyncProcessMessage { get; set; }
    }
    
}
