/*
 * Groups dispatchers under one condition, together with its id, localized descriptions and
 * evaluation code text.
 */
using System.Collections.Generic;

namespace Jalrevik.Forms.Utils.PbpInterface.Entities
{
    public class DispatcherCondition
    {
        public int ConditionId { get; set; }
        public List<Language> Description { get; set; }
        public string EvalCode { get; set; }
        public List<Dispatcher> Dispatchers { get; set; }
    }
}
