/*
 * Marks a property whose INSERT value is GETDATE() instead of a bound parameter.
 */
using System;

namespace TalnoTec.Data.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class AuditDateAttribute : Attribute
    {
        public AuditDateAttribute()
        {

        }
    }
}
