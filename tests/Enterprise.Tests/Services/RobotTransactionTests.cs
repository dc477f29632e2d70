using System;
using System.IO;
using System.Text;
using Enterprise.Tests.CoreServices;
using Elrevio.LorneZa.Helpers.Data;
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

        [Fact]
        public void ARobotScriptReadsSetsAndEndsTheTransactionOfItsInstance()
        {
            int iId = new Random().Next(100000000, 900000000);
            string szFile = "/tmp/h27-robot-trx-" + iId + ".txt";
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprPackages (PkgId, PkgDescription, PkgDefinition) SELECT 1, 'Robot', @p0 WHERE NOT EXISTS (SELECT 1 FROM BprPackages WHERE PkgId = 1)",
                Encoding.Unicode.GetBytes("<Package><Properties><GetExtendedValues>0</GetExtendedValues></Properties></Package>"));
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngAttributes, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, 1)",
                iId, Encoding.Unicode.GetBytes("<BPDefinition />"), Encoding.Unicode.GetBytes("<Attributes><Attribute><AtrId>Amount</AtrId><AtrInitialValue>10</AtrInitialValue></Attribute></Attributes>"));
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p0, 1, 1, @p1)", iId, DateTime.Now);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Amount', '125.50', @p0)", iId);
            string szDefinition = "<RbtCommand><SourceData><SourceType>BPE</SourceType><BPE><PngId>" + iId + "</PngId><VersionId>1</VersionId><SubProId>1</SubProId><ActId>4</ActId><InsId>"
                + iId + "</InsId></BPE></SourceData><FreeDefinition><RobotScript><Script><Language>VBScript</Language><EvalCode>?Sub Main\n"
                + "WriteLog \"" + szFile + "\", objTorvaTra.AttributeGetValue(TrxId, \"Amount\", \"\")\n"
                + "WriteLog \"" + szFile + "\", objTorvaTra.ActivityEnd(TrxId, objTorvaTra.AttributeSetValue(\"Amount\", \"130\", \"\"))\n"
                + "End Sub?</EvalCode></Script></RobotScript></FreeDefinition></RbtCommand>";
            JALREVIK.BPMSuite.Services.RbtData.DataBase.AddCommand(Encoding.Unicode.GetBytes(szDefinition), Configuration.GetCnnStringJalrevikBPM());
            try
            {
                JalrevikWindowsServiceTests.RunService(() => File.Exists(szFile) && File.ReadAllLines(szFile).Length == 2);

                string[] aLines = File.ReadAllLines(szFile);
                Assert.Equal("125.50", aLines[0]);
                Assert.Equal(false, CoreServicesSite.Scalar(EService.Jalrevik, "SELECT bis_state FROM BPE_InsState WHERE bis_guid = @p0", aLines[1]));
                Assert.Equal("0", Postgres.Run("businessprocess", "SELECT count(*) FROM rbt_commands WHERE position('\\x"
                    + BitConverter.ToString(Encoding.Unicode.GetBytes("<PngId>" + iId + "</PngId>")).Replace("-", "") + "'::bytea in cmddefinition) > 0;"));
            }
            finally
            {
                File.Delete(szFile);
                CoreServicesSite.Exec(EService.Jalrevik, "DELETE FROM BprInstAttributes WHERE PngInsId = @p0; DELETE FROM BprInstances WHERE InsId = @p0; DELETE FROM BprBusinessProcess WHERE PngId = @p0", iId);
            }
        }
    }
}
