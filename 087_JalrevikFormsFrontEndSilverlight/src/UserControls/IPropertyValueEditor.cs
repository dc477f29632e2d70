/*
 * Declares the read-only contract an editor exposes: its label and property.
 */
namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls {
    public interface IPropertyValueEditor {
        PropertyGridLabel Label { get; }
        PropertyItem Property { get; }
    }
}
