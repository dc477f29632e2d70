using System;

namespace JALREVIK.BPMSuite.DigitalGate.SiteHelper
{
    /// <summary>The data of an error shown on the error page: its message.</summary>
    public class DatosError
    {
        public DatosError(Exception ex)
        {
            Mensaje = ex.Message;
        }

        public string Mensaje { get; private set; }
    }
}
