namespace [NAMESPACE].Models
{
    /// <summary>The page a form shows once its transaction is processed or canceled.</summary>
    public class TransactionCompletedViewModel
    {
        public string Message { get; set; }
    }
}

namespace [NAMESPACE].Resources
{
    /// <summary>The messages of the transaction's end.</summary>
    public static class Resource
    {
        public static string TransacProcessed { get { return "La transacción fue procesada."; } }
        public static string TransacCanceled { get { return "La transacción fue cancelada."; } }
    }
}
