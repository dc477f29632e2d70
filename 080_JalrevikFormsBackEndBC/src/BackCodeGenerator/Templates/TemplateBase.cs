/*
 * Collects generated text in a buffer created on first use: Write and WriteLine append to it, and
 * ToStringHelper turns embedded values into text with the invariant culture. The four empty
 * abstract classes give each back-end template its own base type, and all of them share this
 * buffer logic.
 */
namespace Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.Templates
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Base of the preprocessed text templates of both generators (080 back end, 085 front end):
    /// the text they Write is collected in GenerationEnvironment and returned by TransformText.
    /// </summary>
    public abstract class TemplateBase
    {
        private StringBuilder generationEnvironmentField;
        private readonly ToStringInstanceHelper toStringHelperField = new ToStringInstanceHelper();

        protected StringBuilder GenerationEnvironment
        {
            get
            {
                // Created on the first access, so a template that writes nothing still gets an
                // empty builder rather than null.
                if (this.generationEnvironmentField == null)
                    this.generationEnvironmentField = new StringBuilder();
                return this.generationEnvironmentField;
            }
        }

        public ToStringInstanceHelper ToStringHelper
        {
            get { return this.toStringHelperField; }
        }

        public void Write(string textToAppend)
        {
            // Null and empty text is skipped, so WriteLine(null) writes just the line break.
            if (!string.IsNullOrEmpty(textToAppend))
                this.GenerationEnvironment.Append(textToAppend);
        }

        public void WriteLine(string textToAppend)
        {
            this.Write(textToAppend);
            this.GenerationEnvironment.AppendLine();
        }

        /// <summary>Writes values with the invariant culture, calling a ToString(IFormatProvider) where one exists.</summary>
        public class ToStringInstanceHelper
        {
            private readonly IFormatProvider formatProviderField = CultureInfo.InvariantCulture;

            public string ToStringWithCulture(object objectToConvert)
            {
                if (objectToConvert == null)
                    throw new ArgumentNullException("objectToConvert");
                // Looks for a public ToString(IFormatProvider). For a double 1.5 this returns
                // "1.5" even where the current culture writes "1,5"; types without that overload
                // fall back to plain ToString.
                MethodInfo method = objectToConvert.GetType().GetMethod("ToString", new Type[] { typeof(IFormatProvider) });
                if (method == null)
                    return objectToConvert.ToString();
                return (string)method.Invoke(objectToConvert, new object[] { this.formatProviderField });
            }
        }
    }

    public abstract class TemplateAPIControllerBase : TemplateBase { }
    public abstract class TemplateDACBase : TemplateBase { }
    public abstract class TemplateDACVistasBase : TemplateBase { }
    public abstract class TemplateJalrevikAttributesBEBase : TemplateBase { }
}
