using System;
using System.Linq;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.SVC.MessageContracts;
using Jalrevik.Forms.BackEnd.SVC.ServiceContracts;
using Xunit;

namespace Enterprise.Tests.Forms
{
    /// <summary>083 SingleService served as SingleService.svc, called over basicHttpBinding.</summary>
    public class SingleServiceTests
    {
        private static ProyectoBE NewProyecto(ISingleService svc, string name)
        {
            return svc.AddNewProyecto(new AddNewProyectoRequest
            {
                Proyecto = new ProyectoBE { Nombre = name + " " + Guid.NewGuid().ToString("N").Substring(0, 8), Estado = "iniciado", EsApp = true, FechaInicio = DateTime.Today }
            }).Proyecto;
        }

        [Fact]
        public void AProjectIsAddedReadBackMarkedDeployedAndDeletedKeepingAVersion()
        {
            ISingleService svc = FormsSite.Client();
            ProyectoBE added = NewProyecto(svc, "Proyecto");
            Assert.True(added.IdProyecto > 0);

            ProyectoBE read = svc.GetProyectoByParam(new GetProyectoByParamRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } }).Proyectos.Single();
            Assert.Equal(added.Nombre, read.Nombre);
            Assert.Equal("iniciado", read.Estado);
            Assert.True(read.EsApp);

            svc.UpdateEstadoProyecto(new UpdateEstadoProyectoRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } });
            Assert.Equal("DeployGenerado", svc.GetProyectoByParam(new GetProyectoByParamRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } }).Proyectos.Single().Estado);

            svc.EliminarProyecto(new EliminarProyectoRequest { IdProyecto = added.IdProyecto.Value });
            Assert.Empty(svc.GetProyectoByParam(new GetProyectoByParamRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } }).Proyectos);
            Assert.Single(svc.H_GetVersiones(new GetVersionesRequest { IdProyecto = added.IdProyecto.Value }).H_Proyectos);
        }

        [Fact]
        public void ANameTakenGivesTheServiceFault()
        {
            ISingleService svc = FormsSite.Client();
            ProyectoBE added = NewProyecto(svc, "Repetido");

            Exception ex = Record.Exception(() => svc.AddNewProyecto(new AddNewProyectoRequest { Proyecto = new ProyectoBE { Nombre = added.Nombre, Estado = "iniciado", EsApp = true } }));

            // The designer (087) shows the fault's Code: the procedure's message.
            var fault = Assert.IsType<System.ServiceModel.FaultException<Jalrevik.Forms.BackEnd.SVC.Faults.ServiceException>>(ex);
            Assert.Contains(added.Nombre, fault.Detail.Code);
        }

        [Fact]
        public void AVersionRestoresTheProjectAsItWas()
        {
            ISingleService svc = FormsSite.Client();
            ProyectoBE added = NewProyecto(svc, "Versionado");
            svc.H_GenerarBackUp(new GenerarBackUpRequest { IdProyecto = added.IdProyecto.Value });
            svc.UpdateEstadoProyecto(new UpdateEstadoProyectoRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } });

            var version = svc.H_GetVersiones(new GetVersionesRequest { IdProyecto = added.IdProyecto.Value }).H_Proyectos.Single();
            Assert.Equal(1, version.Version);
            svc.H_RestaurarBackUp(new RestaurarBackUpRequest { H_IdProyecto = version.H_IdProyecto.Value });

            Assert.Equal("iniciado", svc.GetProyectoByParam(new GetProyectoByParamRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } }).Proyectos.Single().Estado);
        }

        [Fact]
        public void TheRegularExpressionsAreTheSeededOnes()
        {
            var list = FormsSite.Client().GetRegularsExpressionsByParam(new GetRegularsExpressionsByParamRequest()).ListaExpresionesRegulares;

            Assert.Contains(list, e => e.Nombre == "Correo electrónico" && e.Expresion.StartsWith("^"));
        }
    }
}
