using System;
using System.IO;
using System.Text;
using System.Xml;
using Elrevio.LorneZa.Helpers.Data;
using Enterprise.Tests.CoreServices;
using JALREVIK.BPMSuite.Common.Common;
using Xunit;

namespace Enterprise.Tests.Services
{
    /// <summary>
    /// A process-bound robot command (SourceData/SourceType BPE) run by the started 161 host: 063 makes the
    /// package of the instance (046, the RBT node's defaults), 064 hands the script objTorvaTra (112, ProgID
    /// TorvaTra.Engine), which reads and sets an attribute and ends the activity through the served core services.
    /// </summary>
    [Collection("CoreServicesSite")]
    public class RobotTransactionTests
    {
        public RobotTransactionTests(CoreServicesSite poSite) { }

        /// <summary>A process (version 1) with an instance of the same id whose data river holds Amount 125.50.</summary>
        private static int Instance()
        {
            int iId = new Random().Next(100000000, 900000000);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngAttributes, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, 1)",
                iId, Encoding.Unicode.GetBytes("<BPDefinition />"), Encoding.Unicode.GetBytes("<Attributes><Attribute><AtrId>Amount</AtrId><AtrInitialValue>10</AtrInitialValue></Attribute></Attributes>"));
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p0, 1, 1, @p1)", iId, DateTime.Now);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Amount', '125.50', @p0)", iId);
            return iId;
        }

        /// <summary>The robot command for activity 4 of the instance, with the script.</summary>
        private static void QueueRobot(int iId, string pszScript)
        {
            var oCommand = new XmlDocument();
            oCommand.LoadXml("<RbtCommand><SourceData><SourceType>BPE</SourceType><BPE><PngId>" + iId + "</PngId><VersionId>1</VersionId><SubProId>1</SubProId><ActId>4</ActId><InsId>"
                + iId + "</InsId></BPE></SourceData><FreeDefinition><RobotScript><Script><Language>VBScript</Language><EvalCode /></Script></RobotScript></FreeDefinition></RbtCommand>");
            oCommand.SelectSingleNode("//EvalCode").InnerText = pszScript;
            JALREVIK.BPMSuite.Services.RbtData.DataBase.AddCommand(Encoding.Unicode.GetBytes(oCommand.OuterXml), Configuration.GetCnnStringJalrevikBPM());
        }

        private static void CleanUp(int piId)
        {
            CoreServicesSite.Exec(EService.Jalrevik, "DELETE FROM BprInstAttributes WHERE PngInsId = @p0; DELETE FROM BprInstances WHERE InsId = @p0; DELETE FROM BprBusinessProcess WHERE PngId = @p0", piId);
        }

        [Fact]
        public void ARobotScriptReadsSetsAndEndsTheTransactionOfItsInstance()
        {
            string szFile = "/tmp/h27-robot-trx-" + Guid.NewGuid() + ".txt";
            int iId = Instance();
            QueueRobot(iId, "Sub Main\nWriteLog \"" + szFile + "\", objTorvaTra.AttributeGetValue(TrxId, \"Amount\", \"\")\n"
                + "WriteLog \"" + szFile + "\", objTorvaTra.ActivityEnd(TrxId, objTorvaTra.AttributeSetValue(\"Amount\", \"130\", \"\"))\nEnd Sub");
            try
            {
                JalrevikWindowsServiceTests.RunService(() => File.Exists(szFile) && File.ReadAllLines(szFile).Length == 2);

                string[] aLines = File.ReadAllLines(szFile);
                Assert.Equal("125.50", aLines[0]);
                Assert.Equal(false, CoreServicesSite.Scalar(EService.Jalrevik, "SELECT bis_state FROM BPE_InsState WHERE bis_guid = @p0", aLines[1]));
                Assert.Equal("0", Postgres.Scalar("BusinessProcess", "SELECT count(*) FROM rbt_commands WHERE position(@p0 in cmddefinition) > 0",
                    Encoding.Unicode.GetBytes("<PngId>" + iId + "</PngId>")));
            }
            finally
            {
                File.Delete(szFile);
                CleanUp(iId);
            }
        }

        // A script that fails is retried on later polls with the package its first run made: every run sees one TrxId.
        [Fact]
        public void ARetriedRobotScriptKeepsItsTransaction()
        {
            string szFile = "/tmp/h27-robot-retry-" + Guid.NewGuid() + ".txt";
            int iId = Instance();
            QueueRobot(iId, "Sub Main\nWriteLog \"" + szFile + "\", TrxId\nErr.Raise 5\nEnd Sub");
            try
            {
                JalrevikWindowsServiceTests.RunService(() => Postgres.Scalar("BusinessProcess", "SELECT count(*) FROM rbt_commands WHERE position(@p0 in cmddefinition) > 0",
                    Encoding.Unicode.GetBytes("<PngId>" + iId + "</PngId>")) == "0");

                string[] aLines = File.ReadAllLines(szFile);
                Assert.Equal(4, aLines.Length);
                Assert.All(aLines, szTrxId => Assert.Equal(aLines[0], szTrxId));
            }
            finally
            {
                File.Delete(szFile);
                CleanUp(iId);
            }
        }

        // A business rule's action (051 FormatBusinessRulesInScript, the script of the RBT dispatcher the engine makes):
        // its condition holds on the instance's Amount, so the result attribute is set on the data river (ADODB command,
        // BPE_AT_AttributeSetValue) and on the process's monitoring table of database BAM (ADODB SQL text).
        [Fact]
        public void ABusinessRuleActionSetsItsAttribute()
        {
            int iRuleId = new Random().Next(100000000, 900000000);
            Postgres.Scalar("Org0001_JALREVIK_BRules", "INSERT INTO br_brulesconditions (ruleid, condorder, atrkey, operator, value, booleanoperator, typevalue)"
                + " VALUES (@p0, 1, 'Amount', 'equal', '125.50', 'AND', 2)", iRuleId);
            var oRules = new XmlDocument();
            oRules.LoadXml("<conditions><Id>" + iRuleId + "</Id><condition><Parameters><Attribute>Amount</Attribute><Value>125.50</Value><Operator>equal</Operator>"
                + "<TypeValue>2</TypeValue><BooleanOperator>AND</BooleanOperator></Parameters></condition><Result><Attribute>Approved</Attribute><Value>SI</Value></Result></conditions>");
            int iId = Instance();
            try
            {
                string szScript = JALREVIK.BPMSuite.Services.BPService.Components.BusinessRules.FormatBusinessRulesInScript(oRules, iId.ToString(), "4", iId.ToString(), "robot");
                Postgres.Scalar("JalrevikAnalyze", "CREATE TABLE proceso" + iId + " (pnginsid integer, actid integer, att_approved varchar(250)); INSERT INTO proceso" + iId + " VALUES (@p0, 4, 'NO')", iId);
                QueueRobot(iId, szScript);
                JalrevikWindowsServiceTests.RunService(() => Postgres.Run("jalrevikanalyze", "SELECT att_approved FROM proceso" + iId + ";") == "SI");

                Assert.Equal("SI", Postgres.Scalar("Jalrevik", "SELECT atrvalue FROM bprinstattributes WHERE pnginsid = @p0 AND atrid = 'Approved'", iId));
                Assert.Equal("SI", Postgres.Run("jalrevikanalyze", "SELECT att_approved FROM proceso" + iId + ";"));
            }
            finally
            {
                Postgres.Scalar("Org0001_JALREVIK_BRules", "DELETE FROM br_brulesconditions WHERE ruleid = @p0", iRuleId);
                Postgres.Run("jalrevikanalyze", "DROP TABLE IF EXISTS proceso" + iId + ";");
                CleanUp(iId);
            }
        }
    }
}
