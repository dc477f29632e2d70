/*
 * Attribute holding a property's display name, set once at construction and read-only afterwards;
 * a null or empty name throws ArgumentNullException, so DisplayName is never empty.
 */
using System;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    /// <summary>
    /// Indicates the display name for a property.
    /// </summary>
    [AttributeUsageAttribute(System.AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class DisplayNameAttribute : System.Attribute

    {
        public string DisplayName { get; private set; }

        public DisplayNameAttribute(string displayName)
        {
            if (string.IsNullOrEmpty(displayName))
            {
                throw new ArgumentNullException("displayName");
            }
            DisplayName = displayName;
        }
    }
}
