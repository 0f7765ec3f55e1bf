// Stand-in for Telerik.Web.Mvc's GridCommand, SortDescriptor and the grid command model binder:
// the page, page size and sort order a grid request carries ("page", "size", "orderBy" = "Member-asc~Other-desc").
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Web.Mvc;

namespace Telerik.Web.Mvc
{
    public class SortDescriptor
    {
        public string Member { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    [ModelBinder(typeof(GridCommandModelBinder))]
    public class GridCommand
    {
        public GridCommand()
        {
            Page = 1;
            SortDescriptors = new List<SortDescriptor>();
        }

        public int Page { get; set; }
        public int PageSize { get; set; }
        public IList<SortDescriptor> SortDescriptors { get; private set; }

        /// <summary>Reads "Member-asc~Other-desc".</summary>
        public static IList<SortDescriptor> ParseSort(string orderBy)
        {
            var list = new List<SortDescriptor>();
            if (string.IsNullOrEmpty(orderBy)) return list;
            foreach (var part in orderBy.Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var dash = part.LastIndexOf('-');
                var member = dash > 0 ? part.Substring(0, dash) : part;
                var dir = dash > 0 ? part.Substring(dash + 1) : "asc";
                list.Add(new SortDescriptor
                {
                    Member = member,
                    SortDirection = dir.Equals("desc", StringComparison.OrdinalIgnoreCase) ? ListSortDirection.Descending : ListSortDirection.Ascending
                });
            }
            return list;
        }
    }

    /// <summary>
    /// This binder reads only the page, size and orderBy values; the Telerik binder also reads the
    /// grid's filter and groupBy values into the command.
    /// </summary>
    public class GridCommandModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var command = new GridCommand();
            // A grid named on the page prefixes its keys ("Grid-page"); an unnamed one sends them bare.
            string prefix = string.IsNullOrEmpty(bindingContext.ModelName) ? "" : bindingContext.ModelName + "-";
            Func<string, string> read = key =>
            {
                var v = bindingContext.ValueProvider.GetValue(prefix + key) ?? bindingContext.ValueProvider.GetValue(key);
                return v == null ? null : v.AttemptedValue;
            };
            int number;
            if (int.TryParse(read("page"), NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number > 0)
                command.Page = number;
            if (int.TryParse(read("size"), NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number >= 0)
                command.PageSize = number;
            foreach (var sort in GridCommand.ParseSort(read("orderBy")))
                command.SortDescriptors.Add(sort);
            return command;
        }
    }
}
