/*
 * Search modes with explicit integer values; the numbering skips 1, so stored numbers map to
 * members only through these exact values.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    public enum BPModeSearchBE
    {
        NoAplica = 0,
        VistaFiltro = 2,
        BuscarEnPerfiles = 3,
        BuscarEnProcesoDeNegocio = 4,
        JalrevikParaHoy = 5,
        JalrevikParaHoyExtendido = 6,
        FullSearch = 7,
        FullSearchOnlyHistoric = 8
    }
}
