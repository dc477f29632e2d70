/*
 * One attribute of a process instance, carrying PngInstanceId and Id, a string Value, a
 * UserAtribute string and an optional raw byte ExtendedValue that has no content type beside it.
 */
using System;

namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    public class AtributeBE
    {
        public int PngInstanceId
        {
            get; set;
        }
        public string Id
        {
            get; set;
        }
        public string Value
        {
            get; set;
        }
        public string UserAtribute
        {
            get; set;
        }

        public Byte[] ExtendedValue
        {
            get; set;
        }

    }
}
