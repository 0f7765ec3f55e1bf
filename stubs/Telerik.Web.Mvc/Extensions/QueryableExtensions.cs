// Stand-in for Telerik.Web.Mvc.Extensions.QueryableExtensions: sorts and pages rows into a GridModel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Telerik.Web.Mvc.Extensions
{
    public static class QueryableExtensions
    {
        /// <summary>Sorts the rows by the descriptors, keeps page <paramref name="page"/> (from 1) of
        /// <paramref name="pageSize"/> rows (all when 0); Total is the count before paging.</summary>
        public static GridModel ToGridModel(this IEnumerable data, int page, int pageSize, IList<SortDescriptor> orderBy)
        {
            var items = (data ?? new object[0]).Cast<object>().ToList();
            IOrderedEnumerable<object> ordered = null;
            foreach (var sort in orderBy ?? new List<SortDescriptor>())
            {
                string member = sort.Member;
                Func<object, object> key = row => ReadMember(row, member);
                bool asc = sort.SortDirection == ListSortDirection.Ascending;
                ordered = ordered == null
                    ? (asc ? items.OrderBy(key) : items.OrderByDescending(key))
                    : (asc ? ordered.ThenBy(key) : ordered.ThenByDescending(key));
            }
            IEnumerable<object> result = ordered != null ? (IEnumerable<object>)ordered : items;
            if (pageSize > 0)
                result = result.Skip((Math.Max(page, 1) - 1) * pageSize).Take(pageSize);
            return new GridModel { Data = result.ToList(), Total = items.Count };
        }

        private static object ReadMember(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return null;
            var map = row as IDictionary;
            if (map != null) return map.Contains(member) ? map[member] : null;
            // A dotted member such as "Customer.Name" finds no property here, so every row gets a
            // null key. Telerik's own grid resolves nested member paths.
            var property = TypeDescriptor.GetProperties(row).Find(member, true);
            return property == null ? null : property.GetValue(row);
        }
    }
}
