namespace Jalrevik.DG.Models
{
    /// <summary>Menu node kinds of the analysis catalogs, in the order of 125's MenuTypes (cast by value).</summary>
    public enum CatalogMenuTypes
    {
        MenuJob,
        MenuItem
    }

    /// <summary>Tree menu node kinds, by name as 127's MenuItemType.</summary>
    public enum MenuItemType
    {
        Initial_Activity,
        Activity,
        MenuItem,
        AppNet
    }

    /// <summary>Chart of a KPI's history; its number travels in the encrypted KPI parameters.</summary>
    public enum KPIHistoricalType
    {
        Lineal,
        Area,
        HorizonalBar,
        VerticalBar
    }

    public enum KPIRealTimeType
    {
    }

    /// <summary>Value ranges in the order of 126's KpiValueType (cast by value), plus the value outside every range.</summary>
    public enum ValueRangeType
    {
        Normal,
        Alert,
        Critical,
        NotDefined
    }

    public enum DashboardKpiGraphicType
    {
    }

    public enum InstanceDataType
    {
    }

    /// <summary>Sensor job states as 125 sends them (the SsrState number).</summary>
    public enum JobStates
    {
        ACTIVE = 0,
        WARNING = 1,
        ERROR = 2
    }
}
