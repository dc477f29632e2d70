/*
 * Fills a TDest by property name through reflection, either from another object or from a DataRow.
 * The object copy sets each public writable TDest property that has a public source property with
 * the same name and exactly the same type; other properties keep their values. The row copy goes
 * through the columns, skips DBNull cells, finds a property named after each column and converts
 * the cell to its type. Each CreateMappedObject overload builds a new TDest through the new()
 * constraint and then runs the matching copy.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Jalrevik.DG.Helpers
{
    public static class MapperHelper<TSource, TDest>
                     where TDest : new()
    {
        private static void CopyMatchingProperties(TSource source, TDest dest)
        {
            foreach (var destProp in typeof(TDest).GetProperties(BindingFlags.Instance | BindingFlags.Public).
                                                   Where(p => p.CanWrite))
            {
                // The source properties are reflected again for each destination property;
                // different types, such as int against int?, mean no copy.
                var sourceProp = typeof(TSource).GetProperties(BindingFlags.Instance | BindingFlags.Public).
                    Where(p => p.Name == destProp.Name && p.PropertyType == destProp.PropertyType).
                    FirstOrDefault();

                if (sourceProp != null)
                    destProp.SetValue(dest, sourceProp.GetValue(source, null), null);
            }
        }

        //Used when you want to manually create and set the destination type (like in a loop)
        public static TDest MapObject(TSource source, TDest dest)
        {
            CopyMatchingProperties(source, dest);
            return dest;
        }

        //Used when you just want an temp object for mapping purposes
        public static TDest CreateMappedObject(TSource source)
        {
            var dest = new TDest();
            return MapObject(source, dest);
        }

        public static void CopyMatchingColumns(DataRow row, TDest dest)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                // A DBNull cell is skipped, so the property keeps its current value instead of
                // being set to null.
                if (row[column] == DBNull.Value)
                    continue;

                // The lookup uses the runtime type of dest and the exact column name; a column
                // with no matching public property is ignored.
                var property = dest.GetType().GetProperty(column.ColumnName);

                if (property != null)
                {
                    var canWrite = property.CanWrite;
                    
                    if (canWrite)
                    {
                        // Convert.ChangeType cannot target Nullable<T>, so the underlying type is
                        // used; for example, a decimal cell of 5 going into an int? property
                        // becomes int 5. A value with no conversion to the target type makes
                        // ChangeType throw.
                        var type = IsNullableType(property.PropertyType) ? Nullable.GetUnderlyingType(property.PropertyType) : property.PropertyType;
                        var value = Convert.ChangeType(row[column], type);
                        property.SetValue(dest, value, null);
                    }
                }
            }
        }

        public static TDest CreateMappedObject(DataRow row)
        {
            var dest = new TDest();
            CopyMatchingColumns(row, dest);
            return dest;
        }

        private static bool IsNullableType(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }
    }
}
