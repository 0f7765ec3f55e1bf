using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;

namespace JalvaTec.eForms.New.Core.DAO
{
    /// <summary>
    /// Reads the rows of a projected query into the shape a DAO returns.
    /// </summary>
    public static class QueryableExtensions
    {
        /// <summary>
        /// A DataSet gets one table with a column per projected member and a row per result; any other
        /// type is filled from the first result, member by member of the same name (case ignored), or
        /// is null when there is no result.
        /// </summary>
        public static T As<T>(this IQueryable source) where T : class, new()
        {
            var members = source.ElementType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            if (typeof(T) == typeof(DataSet))
            {
                var table = new DataTable();
                foreach (var member in members)
                    table.Columns.Add(member.Name, Nullable.GetUnderlyingType(member.PropertyType) ?? member.PropertyType);
                foreach (var row in (IEnumerable)source)
                    table.Rows.Add(members.Select(m => m.GetValue(row) ?? DBNull.Value).ToArray());
                var dataSet = new DataSet();
                dataSet.Tables.Add(table);
                return dataSet as T;
            }

            var first = ((IEnumerable)source).Cast<object>().FirstOrDefault();
            if (first == null)
                return null;
            var result = new T();
            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
            {
                var member = members.FirstOrDefault(m => string.Equals(m.Name, property.Name, StringComparison.OrdinalIgnoreCase));
                var value = member?.GetValue(first);
                if (value == null)
                    continue;
                property.SetValue(result, property.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, property.PropertyType));
            }
            return result;
        }
    }
}
