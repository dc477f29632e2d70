namespace Jalrevik.Services
{
    /// <summary>A parameter of the KPI's procedure, query or web method, from SP_Params of its definition.</summary>
    public class Params
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }

    /// <summary>A range of KPI results and the state (Type 0 normal, 1 alert, 2 critical) it means; -1 leaves a side open.</summary>
    public class Values
    {
        public short Type { get; set; }
        public long MinValue { get; set; }
        public long MaxValue { get; set; }
    }
}
