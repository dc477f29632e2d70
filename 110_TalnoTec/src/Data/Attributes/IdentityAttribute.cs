using System;

namespace TalnoTec.Data.Attributes
{
    /// <summary>
    /// Marks a server-generated column omitted from INSERT parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class IdentityAttribute : Attribute
    {
        public IdentityAttribute()
        {
            
        }
    }
}
