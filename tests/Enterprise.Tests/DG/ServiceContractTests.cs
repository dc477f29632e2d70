/*
 * Checks that the site's generated service clients and the services' own message contracts agree
 * on the wire, with no service running. Carry writes a typed message of one type into a SOAP
 * message and reads it back as the other type. Each test compares the fields on the receiving side
 * with what was sent, covering both client-to-service and service-to-client directions.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Xunit;
using Client = Jalrevik.DG;

namespace Enterprise.Tests.DG
{
    /// <summary>
    /// 076's service clients against the services' own contracts (125 Analyze, 126 BAM): a message
    /// the one side writes is read by the other with the same values.
    /// </summary>
    public class ServiceContractTests
    {
        private static TTo Carry<TFrom, TTo>(TFrom from)
        {
            const string action = "http://tempuri.org/Test";
            // Both converters use the same action string; SOAP 1.2 with WS-Addressing 1.0 is the
            // version the message is written in.
            Message message = TypedMessageConverter.Create(typeof(TFrom), action).ToMessage(from, MessageVersion.Soap12WSAddressing10);
            // A Message can be read only once; the buffered copy yields a fresh one to read.
            // int.MaxValue puts no practical limit on its size.
            MessageBuffer buffer = message.CreateBufferedCopy(int.MaxValue);
            return (TTo)TypedMessageConverter.Create(typeof(TTo), action).FromMessage(buffer.CreateMessage());
        }

        [Fact]
        public void TheKpiValuesRequestReachesTheBamServiceWhole()
        {
            var sent = new Client.BAMService.GetAllValuesKpiRequest
            {
                SessionToken = "token", UsrId = "jperez", LanguageId = "Spanish", OrgId = "ORG", UoId = "UO", ProfId = "PRF",
                KpiId = 7, GraphicType = Client.BAMService.KpiGraphicType.Historical,
                DateFrom = new DateTime(2026, 11, 1), DateTo = new DateTime(2026, 12, 1), CantidadMediciones = 11
            };

            // A client request is read as the service's contract.
            var read = Carry<Client.BAMService.GetAllValuesKpiRequest, ServiceInterface.BAM.MessageContracts.GetAllValuesKpiRequest>(sent);

            // Comparing two arrays reports every mismatching field in one failure; the graphic
            // type has to cross from the client's enum to the service's.
            Assert.Equal(new object[] { "token", "jperez", "Spanish", "ORG", "UO", "PRF", 7, ServiceInterface.BAM.DataContracts.KpiGraphicType.Historical, sent.DateFrom, sent.DateTo, 11 },
                new object[] { read.SessionToken, read.UsrId, read.LanguageId, read.OrgId, read.UoId, read.ProfId, read.KpiId, read.GraphicType, read.DateFrom, read.DateTo, read.CantidadMediciones });
        }

        [Fact]
        public void TheKpiValuesOfTheBamServiceReachTheClient()
        {
            var sent = new ServiceInterface.BAM.MessageContracts.GetAllValuesKpiResponse
            {
                KpiValues = new ServiceInterface.BAM.DataContracts.KpiValues
                {
                    KpiId = 7,
                    Values = new List<ServiceInterface.BAM.DataContracts.KpiValue> { new ServiceInterface.BAM.DataContracts.KpiValue { Result = 42.5f, ValueDate = new DateTime(2026, 12, 1) } }
                }
            };

            // The opposite direction: a service response is read by the client.
            var read = Carry<ServiceInterface.BAM.MessageContracts.GetAllValuesKpiResponse, Client.BAMService.GetAllValuesKpiResponse>(sent);

            Assert.Equal(7, read.KpiValues.KpiId);
            // A float result and a date value must both arrive unchanged inside the nested list.
            Assert.Equal(42.5f, read.KpiValues.Values[0].Result);
            Assert.Equal(new DateTime(2026, 12, 1), read.KpiValues.Values[0].ValueDate);
        }

        [Fact]
        public void TheAnalysisCatalogTreeReachesTheClient()
        {
            var job = new ServiceInterface.Analyze.DataContracts.JobCatalog { JobCatalogId = 3, JobId = 12, Description = "Ventas" };
            var item = new ServiceInterface.Analyze.DataContracts.MenuItem
            {
                Key = "K1", OrgId = "ORG", UoId = "UO", PrfId = "PRF", MenuType = ServiceInterface.Analyze.DataContracts.MenuTypes.MenuJob,
                JobsCatalog = new List<ServiceInterface.Analyze.DataContracts.JobCatalog> { job }
            };
            var sent = new ServiceInterface.Analyze.MessageContracts.CatalogsTreeViewGetResponse
            {
                Catalogs = new List<ServiceInterface.Analyze.DataContracts.Catalog>
                {
                    new ServiceInterface.Analyze.DataContracts.Catalog { CatId = 1, Description = "Comercial", MenuItems = new List<ServiceInterface.Analyze.DataContracts.MenuItem> { item } }
                }
            };

            // Three nested lists cross here: the catalogs, each catalog's menu items and each
            // item's jobs.
            var read = Carry<ServiceInterface.Analyze.MessageContracts.CatalogsTreeViewGetResponse, Client.AnalyzeService.CatalogsTreeViewGetResponse>(sent);

            Client.AnalyzeService.MenuItem readItem = read.Catalogs[0].MenuItems[0];
            Assert.Equal("Comercial", read.Catalogs[0].Description);
            Assert.Equal(new[] { "K1", "UO", "PRF" }, new[] { readItem.Key, readItem.UoId, readItem.PrfId });
            // The enum value must map from the service's MenuTypes to the client's.
            Assert.Equal(Client.AnalyzeService.MenuTypes.MenuJob, readItem.MenuType);
            Assert.Equal(12, readItem.JobsCatalog[0].JobId);
        }
    }
}
