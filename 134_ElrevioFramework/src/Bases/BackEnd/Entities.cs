using System;
using System.Collections.Generic;

namespace Elrevio.Framework.Bases.BackEnd
{
    /// <summary>
    /// Base of the entity lists (081 *List): a list of entities that XmlSerializer writes as one
    /// element per item under the list's root.
    /// </summary>
    [Serializable]
    public class Entities<T> : List<T> where T : Entity
    {
    }
}
