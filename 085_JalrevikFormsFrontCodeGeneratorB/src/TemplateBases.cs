using Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.Templates;

namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    // The base class of each preprocessed template: Write, ToStringHelper and GenerationEnvironment
    // come from the generators' shared TemplateBase (080).
    public abstract class APIControllerBase : TemplateBase { }
    public abstract class FormControllerBase : TemplateBase { }
    public abstract class FormControllerMethodsBase : TemplateBase { }
    public abstract class FormModelBase : TemplateBase { }
    public abstract class FormViewBase : TemplateBase { }
    public abstract class FormViewControlsBase : TemplateBase { }
    public abstract class PWAFormControllerBase : TemplateBase { }
    public abstract class PWAFormViewBase : TemplateBase { }
    public abstract class PWAFormViewControlsBase : TemplateBase { }
    public abstract class PreviewWebFormASPXBase : TemplateBase { }
}
