/*
 * A view reports pending changes; transactions end Processed or Canceled.
 */
namespace Jalrevik.Forms.FrontEnd.Silverlight.Views {
    public interface IView {
        bool CambiosPendientes { get; }
    }
    
    public enum TransactionResults {
        Processed,
        Canceled
    }
}
