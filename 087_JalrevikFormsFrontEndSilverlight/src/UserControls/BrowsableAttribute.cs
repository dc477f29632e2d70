using System;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls {

    /// <devdoc>
    ///    <para>Specifies whether a property or event should be
    ///       displayed in a Properties window.</para>
    /// </devdoc>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class BrowsableAttribute : Attribute {
        /// <summary>
        /// Browsable unless constructed with false.
        /// </summary>
        private bool browsable = true;

        /// <devdoc>
        /// <para>Specifies that a property or
        ///    event is not browsable.</para>
        /// </devdoc>
        public static readonly BrowsableAttribute No = new BrowsableAttribute(false);

        /// <devdoc>
        ///    <para>Specifies that a property or event is browsable.</para>
        /// </devdoc>
        public static readonly BrowsableAttribute Yes = new BrowsableAttribute(true);

        /// <devdoc>
        ///    <para>
        ///       Specifies the default value, which is <see cref='Yes'/>.</para>
        /// </devdoc>
        public static readonly BrowsableAttribute Default = Yes;

        /// <devdoc>
        /// Initializes a new instance of the <see cref='BrowsableAttribute'/> class.
        /// </devdoc>
        public BrowsableAttribute(bool browsable) {
            this.browsable = browsable;
        }

        /// <devdoc>
        /// <para>
        ///    Gets a value indicating whether an object is browsable.
        /// </para>
        /// </devdoc>
        public bool Browsable {
            get {
                return browsable;
            }
        }

        /// <summary>
        /// Equality compares only the flag, so any instance built with false equals No.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == this)
                return true;

            BrowsableAttribute other = obj as BrowsableAttribute;
            return (other != null) && (other.Browsable == browsable);
        }

        /// <summary>
        /// Hash uses the same flag as Equals, so equal attributes hash alike.
        /// </summary>
        public override int GetHashCode() {
            return this.browsable.GetHashCode();
        }

        /// <devdoc>
        /// Gets a value indicating whether this instance equals the default value.
        /// </devdoc>
        public bool IsDefaultAttribute() {
            // True exactly when the flag is true, since Default is Yes.
            return Equals(Default);
        }
    }
}
