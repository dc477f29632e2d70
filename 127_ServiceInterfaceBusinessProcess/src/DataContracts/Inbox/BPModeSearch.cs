using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{


    /// <summary>
    /// Modos o estados de la busqueda
    /// </summary>
    [DataContract]
    public enum BPModeSearch
    {

        //indica que no debe aplicarse o no hay criterio de busquedas , devolverá el que el state(view) ya tenia definido en la BD , buscablesSinFiltros = -1

        [EnumMember]
        NoAplica = 0,

        //busquedas con filtrosBuscablesEnVistaDeUsuario
        [EnumMember]
        VistaFiltro = 2,

        //buscar en tabla Perfiles de un usuario
        [EnumMember]
        BuscarEnPerfiles = 3,

        //buscar en procesos de negocio
        [EnumMember]
        BuscarEnProcesoDeNegocio = 4,

        //busquedas de jalrevik
        [EnumMember]
        JalrevikParaHoy = 5,

        //busquedas de Jalrevik Extendido
        [EnumMember]
        JalrevikParaHoyExtendido = 6,

        //NUEVO BPM v2.0 : funcionalidad FULL SEARCH
        //Busca todas las tareas de un Background-Process
        [EnumMember]
        FullSearch = 7,

        //NUEVO BPM v2.0 : funcionalidad FULL SEARCH
        //Busca en historicos de un Background-Process
        [EnumMember]
        FullSearchOnlyHistoric = 8
    };


}
