/*
 * Stores a package whose data river holds attribute Monto with value 15 under a new transaction
 * id, then sends PESI.InvokeESB an AttributeGetValue request as RequestResponseBase XML and checks
 * that the answer carries 15. The package row is deleted whether or not the call or assertion
 * fails.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Enterprise.Tests.BPEngine;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.ValmeRo;
using Xunit;
using InvokeMethodName = JALREVIK.BPMSuite.Services.ValmeRo.Services.PESI.InvokeMethodName;

namespace Enterprise.Tests.Services
{
    /// <summary>060 PESI.InvokeESB: the request and its answer as RequestResponseBase XML text.</summary>
    public class PesiEsbTests
    {
        [Fact]
        public void InvokeESB_answers_a_package_value()
        {
            // The provider is loaded before any DataRepository call.
            DataLayerTests.LoadProvider();
            int trxId = DataRepository.BprPackageRepositoryProvider.GetTrxId(null, "esbtest", "");
            DataRepository.BprPackageRepositoryProvider.Insert(new BprPackageRepository
            {
                TrxId = trxId, TrxDate = DateTime.Now,
                InstDefinition = Encoding.Unicode.GetBytes("<Attributes><DataRiverAttributes><Attribute><AtrId>Monto</AtrId><AtrValue>15</AtrValue></Attribute></DataRiverAttributes><JalrevikAttributes /></Attributes>")
            });
            try
            {
                // One serializer writes the request and reads the answer, so the answer must be
                // cast to InvokeSimpleResponse.
                var xs = new XmlSerializer(typeof(RequestResponseBase));
                var request = new StringWriter();
                // For trxId 42, ParamList is "TrxId=42,AtrId=Monto".
                xs.Serialize(request, new InvokeSimpleRequest { MethodName = InvokeMethodName.AttributeGetValue, ParamList = "TrxId=" + trxId + ",AtrId=Monto" });
                string answer = new JALREVIK.BPMSuite.Services.ValmeRo.Services.PESI().InvokeESB(request.ToString());
                Assert.Equal("15", ((InvokeSimpleResponse)xs.Deserialize(new StringReader(answer))).Result);
            }
            finally
            {
                // Runs even when the assertion fails, so no package row is left behind.
                DataRepository.BprPackageRepositoryProvider.Delete(trxId);
            }
        }
    }
}
