using System;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
    /// <summary>
    /// This attribute is used to associate an enumeration member with its type.
    /// </summary>
    [Serializable()]
    [CLSCompliant(true)]
    public class ChildEntityTypeAttribute : Attribute
    {
        /// <summary>
        /// Readonly: the type is fixed once the attribute is built.
        /// </summary>
        private readonly Type entityType;

        /// <summary>
        /// Initializes an instance of the class using the supplied type.
        /// </summary>
        /// <param name="entityType">
        /// The entity type.
        /// </param>
        public ChildEntityTypeAttribute(Type entityType)
        {
            // Stored without a check, so a null type passed here comes back from EntityType
            // unchanged.
            this.entityType = entityType;
        }

        /// <summary>
        /// The entity type.
        /// </summary>
        public Type EntityType
        {
            get
            {
                return entityType;
            }
        }

        /// <summary>
        /// Gets the type associated with the supplied <see cref="Enum">enumeration</see>.
        /// </summary>
        /// <param name="e">
        /// The enumeration on which to perform the Get.
        /// </param>
        /// <returns>
        /// The type associated with the supplied <see cref="Enum">enumeration</see>,
        /// or null when no <see cref="ChildEntityTypeAttribute" /> exists for it
        /// </returns>
        public static Type GetType(Enum e)
        {
            // Null when the enumeration member carries no ChildEntityTypeAttribute, so callers
            // must check the result before using it.
            ChildEntityTypeAttribute attr = EntityHelper.GetAttribute<ChildEntityTypeAttribute>(e);
            Type type = null;
            if (attr != null)
            {
                type = attr.EntityType;
            }
            return type;
        }
    }
}
