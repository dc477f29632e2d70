using [NAMESPACE_BE];

namespace [NAMESPACE].Models
{
    /// <summary>The base of the forms' view models: the instance's transaction and the form's request.</summary>
    public class _BaseViewModel
    {
        public string TrxId { get; set; }
        public string GUID { get; set; }
    }
}
