/*
 * Marks a property the command factory leaves out of INSERT, UPDATE and their parameter lists.
 */
using System;

namespace TalnoTec.Data.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class NotSaveAttribute : Attribute
    {
        public NotSaveAttribute()
        {

        }
    }
}
