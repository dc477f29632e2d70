using System;

namespace [NAMESPACE]
{
    /// <summary>A file attached to a form's transaction.</summary>
    [Serializable]
    public class AdjuntosBE
    {
        public int IdAdjunto { get; set; }
        public string TrxId { get; set; }
        public string Nombre { get; set; }
        public byte[] Contenido { get; set; }
    }
}
