/*
 * Describes a function with its catalog data and a definition of how to launch it. It is opened
 * either as a URL with window options or through one of the connector types. For winexe execution,
 * PathParameters64 packs the version, language, download URL, path and parameters into one
 * pipe-separated string and returns it Base64-encoded.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Jalrevik.DG.Models
{
    #region Function
    public class Function
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string TypeId { get; set; }
        public string Remarks { get; set; }
        public string Version { get; set; }
        public string Category { get; set; }
        public bool Default { get; set; }
        public string VerticalType { get; set; }
        public string PkgId { get; set; }
        public FunctionDefinition Definition { get; set; }
        
    }
    #endregion
    #region FunctionDefinition
    public class FunctionDefinition
    {
        /**
      * @enum ConnectorTypes
      * @brief Enum for the different types of connectors
      */
        public enum ConnectorTypes
        {
            /// <summary>
            /// Explicit values keep each connector's numeric code fixed even if members are
            /// reordered or inserted.
            /// </summary>
            ASP = 0,
            WINEXE = 1,
            URL = 2,
            CUSTOMLOTS = 3,
            ASPFORM = 4,
            VBASPXFORM = 5,
            CSASPXFORM = 6,
            ASPLOTS = 7,
            ASPTRACER = 8,
            VIEW = 9,
        };
        //URL, FULLSCREEN, ETC
        public string Url { get; set; }
        public bool OpenInNewWindow { get; set; }
        public bool AddTrxId { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public bool FullScreen { get; set; }
        public bool ChannelMode { get; set; }
        public bool MenuBar { get; set; }
        public bool Resizable { get; set; }
        public bool ScrollBars { get; set; }
        public bool Status { get; set; }
        public bool TitleBar { get; set; }
        public bool ShowModalDialog { get; set; }
        public bool AddQueryString { get; set; }
        public bool UseSecureTrxId { get; set; }

        //CONNECTORTYPE
        public ConnectorTypes ConnectorType { get; set; }
        public string Path { get; set; }
        public string Parameters { get; set; }
        public string VersionWinExe { get; set; }
        public string Language { get; set; }
        public string UrlDescarga { get; set; }
        public bool AddCmdSoapUrl { get; set; }
        public bool AddRegTrxId { get; set; }
        public bool AddRegSoapUrl { get; set; }
        public bool ShellExecuteUse { get; set; }
        /// <summary>
        /// Returns a base 64 of the parameters for winexe execution
        /// </summary>
        public string PathParameters64 {
            // string.Format writes null fields as empty, so the result always has five
            // pipe-separated slots. For example, "1", "es", "u", "p", "a" become "1|es|u|p|a".
            get
            {
                // Build complete path with communication parameters
                string strBuildedPath = string.Format("{0}|{1}|{2}|{3}|{4}", VersionWinExe,
                                                Language,
                                                UrlDescarga,
                                                Path, Parameters);
                

                // The text is encoded as UTF-8 bytes before the Base64 step, so non-ASCII
                // characters in paths or parameters survive the round trip.
                return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strBuildedPath));
            }
        }

        private string _parameters;
        private string _winexe_version;
        private string _language;
        private string _urldescarga;


    }
    #endregion

}
