/*
 * Two-valued outcome of an attribute update: success or failure.
 */
namespace Jalrevik.Forms.FrontEnd.Silverlight.Models
{
    public enum AtributoModelUpdateResult
    {
        NoError,
        Failed
    }
}
