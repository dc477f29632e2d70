/*
 * Holds binary Data with its ContentType string, the same shape as the other extended-value
 * classes.
 */
using System;

namespace BusinessEntities.BusinessProcess.Inbox
{
    public class DataRiverAtrExtendedValueBE
    {
        public string ContentType
        {
            get; set;
        }
        public Byte[] Data
        {
            get; set;
        }
    }
}
