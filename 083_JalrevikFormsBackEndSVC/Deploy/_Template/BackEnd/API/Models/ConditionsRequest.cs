using System.Collections.Generic;

namespace JalrevikForms.WebApplication.BackEnd.API.Models
{
    /// <summary>The filter the API controllers' GetByParam take: field/value pairs.</summary>
    public class ConditionsRequest
    {
        public List<ConditionValue> conditionValues { get; set; }
    }

    public class ConditionValue
    {
        public string field { get; set; }
        public object value { get; set; }
    }
}
