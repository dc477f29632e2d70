/*
 * Two plain property holders with no behavior: one pairs a WFGenerator command definition with an
 * id, date and byte state, the other a System.Type with a timeout.
 */
using System;

using WFGenerator;

namespace JALREVIK.BPMSuite.Services.WF
{
    public class WFCommandBE
    {
        public WFGenerator.WFCommand Definition { get; set; }
        public int CmdId { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// No meaning for State's byte values is defined in this class.
        /// </summary>
        public byte State { get; set; }

        public WFCommandBE()
        {
           
        }
    }

    public class WFFunctionBE
    {
        public System.Type WFType { get; set; }
        public double WFTimeOut { get; set; }
        public WFFunctionBE()
        {
            
        }
    }
}
