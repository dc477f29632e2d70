/*
 * Wraps a WebFormModel given to the constructor and keeps it in a public field.
 */
using Jalrevik.Forms.BackEnd.BusinessEntities;

namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    public class PreviewWebFormCodeBehind
    {
        public WebFormModel model;

        public PreviewWebFormCodeBehind(WebFormModel pModel)
        {
            // Stores the given reference without a null check.
            this.model = pModel;
        }
    }
}
