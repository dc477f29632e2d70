/*
 * Marks the key column the factory uses in the UPDATE, DELETE and select-by-id WHERE clauses.
 */
using System;

namespace TalnoTec.Data.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class PrimaryKeyAttribute : Attribute
    {
        public PrimaryKeyAttribute()
        {

        }
    }
}
