/*
 * Marks a property with the editor type to use for it. The type is kept only as a name string,
 * which EditorService resolves with Type.GetType. Two instances are equal when their names match.
 */
using System;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls {
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class EditorAttribute : Attribute {
        public EditorAttribute(String typeName) {
            // An empty string is rejected the same way as null, with ArgumentNullException.
            if (String.IsNullOrEmpty(typeName))
                throw new ArgumentNullException("typeName");

            EditorTypeName = typeName;
        }

        public EditorAttribute(Type type) {
            if (type == null)
                throw new ArgumentNullException("type");

            // The assembly-qualified name lets Type.GetType find the type even when it lives in
            // another assembly.
            EditorTypeName = type.AssemblyQualifiedName;
        }

        public String EditorTypeName { get; private set; }

        public override bool Equals(object obj) {
            if (obj == this)
                return true;

            EditorAttribute editorAttribute = obj as EditorAttribute;
            return editorAttribute != null && editorAttribute.EditorTypeName == EditorTypeName;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }
}
