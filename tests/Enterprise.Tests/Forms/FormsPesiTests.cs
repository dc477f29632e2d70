using System;
using System.Net.Http;
using System.Linq;
using System.ServiceModel;
using System.Text;
using Enterprise.Tests.BPEngine;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.ValmeRo;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.SVC.MessageContracts;
using Jalrevik.Forms.BackEnd.SVC.ServiceContracts;
using Xunit;
using InvokeMethodName = JALREVIK.BPMSuite.Services.ValmeRo.Services.PESI.InvokeMethodName;

namespace Enterprise.Tests.Forms
{
    /// <summary>
    /// The Forms jobs given a TrxId: 083 and 086 reach the engine (050 BPService, 060 PESI, the BP engine
    /// tests' process 2601) through 080's PESI client, for packages made at activity 1 of an instance.
    /// </summary>
    public class FormsPesiTests : IClassFixture<BPServiceFixture>
    {
        private readonly BPServiceFixture m_oFx;

        public FormsPesiTests(BPServiceFixture fixture)
        {
            m_oFx = fixture;
        }

        private int StartInstance()
        {
            BpeInsState state = m_oFx.ActivityEnd(new JalrevikCQ { TrxId = m_oFx.Package(BPServiceFixture.PngId, 0, 1, "0") });
            Assert.NotNull(state);
            return state.BisInsId.Value;
        }

        private static BprInstSubProActivity FirstActivity(int insId)
        {
            return DataRepository.BprInstSubProActivityProvider.GetByInsIdPngIdProIdActIdVersionId(insId, BPServiceFixture.PngId, 1, 1, 1);
        }

        /// <summary>Waits for the engine to end activity 1 of the instance.</summary>
        private static void Ended(int insId)
        {
            Assert.NotNull(BPServiceFixture.Until(() => FirstActivity(insId).IspaState == 0 ? "ended" : null));
        }

        [Fact]
        public void AProjectMadeForATrxIdIsFoundByItAndFinishedEndingEachActivity()
        {
            ISingleService svc = FormsSite.Client();
            int insA = StartInstance();
            int trxA = m_oFx.Package(BPServiceFixture.PngId, insA, 1, "0");
            ProyectoBE added = svc.AddNewProyecto(new AddNewProyectoRequest
            {
                Proyecto = new ProyectoBE { Nombre = "Trx " + Guid.NewGuid().ToString("N").Substring(0, 8), Estado = "iniciado", EsApp = true },
                TrxId = trxA
            }).Proyecto;
            Ended(insA);
            Assert.Null(DataRepository.BprPackageRepositoryProvider.GetByTrxId(trxA));

            int insB = StartInstance();
            int trxB = m_oFx.Package(BPServiceFixture.PngId, insB, 1, "0", "IdProyecto", added.IdProyecto.ToString());
            ProyectoBE read = svc.GetProyectoByParam(new GetProyectoByParamRequest { Proyecto = new ProyectoBE(), TrxId = trxB }).Proyectos.Single();
            Assert.Equal(added.Nombre, read.Nombre);

            svc.FinalizarProyecto(new FinalizarProyectoRequest { Proyecto = read, TrxId = trxB });
            Ended(insB);
            Assert.Equal("Finalizado", svc.GetProyectoByParam(new GetProyectoByParamRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } }).Proyectos.Single().Estado);
        }

        [Fact]
        public void CancellingUnlocksTheActivityAndDropsThePackage()
        {
            int insId = StartInstance();
            int trxId = m_oFx.Package(BPServiceFixture.PngId, insId, 1, "0");
            m_oFx.Pesi().Invoke(new InvokeSimpleRequest { MethodName = InvokeMethodName.InstanceLockUnlock, ParamList = "TrxId=" + trxId + ",Lock=1" });
            Assert.Equal(1, FirstActivity(insId).IspaLock);

            FormsSite.Client().ActivityCancel(new ActivityCancelRequest { TrxId = trxId });

            Assert.Equal(0, FirstActivity(insId).IspaLock);
            Assert.Null(DataRepository.BprPackageRepositoryProvider.GetByTrxId(trxId));
        }

        [Fact]
        public void ConfirmingTheDeployEndsTheActivity()
        {
            int insId = StartInstance();
            int trxId = m_oFx.Package(BPServiceFixture.PngId, insId, 1, "0");

            FormsSite.Client().ConfirmarDeploy(new ConfirmarDeployRequest { TrxId = trxId });

            Ended(insId);
            Assert.Null(DataRepository.BprPackageRepositoryProvider.GetByTrxId(trxId));
        }

        [Fact]
        public void TheV2PagesLoadForTheTrxIdsUserAndProject()
        {
            ISingleService svc = FormsSite.Client();
            ProyectoBE proyecto = svc.AddNewProyecto(new AddNewProyectoRequest
            {
                Proyecto = new ProyectoBE { Nombre = "Pagina " + Guid.NewGuid().ToString("N").Substring(0, 8), Estado = "iniciado", EsApp = true }
            }).Proyecto;
            int trxId = m_oFx.Package(BPServiceFixture.PngId, 0, 1, "0", "LoguedUsrId", "ana", "PrfId", "Administrador");
            var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

            HttpResponseMessage index = http.GetAsync(FormsSite.V2Url + "index.aspx?TrxId=" + trxId).Result;
            string page = index.Content.ReadAsStringAsync().Result;
            Assert.True(index.IsSuccessStatusCode, page);
            Assert.Contains("value=\"ana\"", page);

            HttpResponseMessage edit = http.GetAsync(FormsSite.V2Url + "EditProject.aspx?TrxId=" + trxId + "&PrjId=" + proyecto.IdProyecto).Result;
            page = edit.Content.ReadAsStringAsync().Result;
            Assert.True(edit.IsSuccessStatusCode, page);
            Assert.Contains("value=\"" + proyecto.Nombre + "\"", page);
            Assert.Contains("value=\"ana\"", page);
        }
    }
}
