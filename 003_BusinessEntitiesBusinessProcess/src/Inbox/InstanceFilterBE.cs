/*
 * Describes one filter on instance attributes: the attribute id, the value held as a string, the
 * comparison operator, the conversion type, a separator string and a Guid.
 */
using System;

namespace BusinessEntities.BusinessProcess.Inbox
{
    /// <summary>
    /// Comparison operators with fixed integer values from 0 to 9.
    /// </summary>
    public enum InstanceEvalOperatorType 
    {
        Equal = 0,
        Major = 1,
        Minor = 2,
        HigherOrEqual = 3,
        LessOrEqual = 4,
        Unlike = 5,
        Like = 6,
        LikeRight = 7,
        LikeLeft = 8,
        In =9
    }


    /// <summary>
    /// Conversion types with values 0 to 3, applied to AttributeValue, which is always held as a
    /// string.
    /// </summary>
    public enum InstanceConvertType
    {
        Numeric = 0,
        Decimal = 1,
        String = 2,
        DateTime = 3
    }
    public class InstanceFilterBE
    {
        public string AttributeId
        {
            get; set;
        }
        public string AttributeValue
        {
            get; set;
        }
        public InstanceEvalOperatorType EvalType
        {
            get; set;
        }
        public InstanceConvertType ConvertType
        {
            get; set;
        }
        public string Separator
        {
            get; set;
        }

        /// <summary>
        /// The lower-case guid property is Guid.Empty unless it is set.
        /// </summary>
        public Guid guid
        {
            get; set;
        }
    }
}
