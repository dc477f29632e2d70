namespace Elrevio.Framework.Bases.BackEnd
{
    /// <summary>Base of the table data gateways (084): static methods over one table's procedures.</summary>
    public abstract class TableDataGateway
    {
    }

    /// <summary>Base of the data access components (082): static pass-throughs to the gateways.</summary>
    public abstract class DataAccessComponent
    {
    }

    /// <summary>Base of the business components (080).</summary>
    public abstract class BusinessComponent
    {
    }
}
