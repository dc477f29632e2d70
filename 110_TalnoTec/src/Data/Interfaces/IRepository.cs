/*
 * Generic contract for reading every row of an entity and inserting one.
 */
using System.Collections.Generic;

namespace TalnoTec.Data.Interfaces
{
    public interface IRepository<T>
    {
        IEnumerable<T> GetAll();

        void Insert(T entidad);
    }
}
