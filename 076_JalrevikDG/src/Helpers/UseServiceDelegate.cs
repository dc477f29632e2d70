namespace Jalrevik.DG.Helpers
{
    /// <summary>The code that ClientProxyHelper runs on an open channel of the service contract T.</summary>
    public delegate void UseServiceDelegate<T>(T proxy);
}
