using System;

namespace TalnoTec.Data.Attributes
{
    /// <summary>
    /// Marks a server-generated column; on the primary key it is omitted from INSERT parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class IdentityAttribute : Attribute
    {
        public IdentityAttribute()
        {
            
        }
    }
}
