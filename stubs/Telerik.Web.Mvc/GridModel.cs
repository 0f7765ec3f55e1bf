// Stand-in for Telerik.Web.Mvc's GridModel and GridModel<T>: one page of grid rows and the total row count.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Telerik.Web.Mvc
{
    public class GridModel
    {
        public GridModel() { Data = new object[0]; }

        public GridModel(IEnumerable data)
        {
            var list = (data ?? new object[0]).Cast<object>().ToList();
            Data = list;
            Total = list.Count;
        }

        /// <summary>The rows of a table, each read as a column name to value map when Data is read (so
        /// changes made to the table after this call still show), which serializes to JSON.</summary>
        public GridModel(DataTable table)
        {
            this.table = table;
            Total = table == null ? 0 : table.Rows.Count;
        }

        private IEnumerable data;
        private DataTable table;

        public IEnumerable Data
        {
            get
            {
                if (data != null || table == null) return data;
                return table.Rows.Cast<DataRow>().Select(row =>
                    table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row.IsNull(c) ? null : row[c])).ToList();
            }
            set { data = value; table = null; }
        }
        public int Total { get; set; }
    }

    public class GridModel<T> : GridModel
    {
        public GridModel() { Data = new List<T>(); }

        public GridModel(IEnumerable<T> data)
        {
            var list = (data ?? new List<T>()).ToList();
            Data = list;
            Total = list.Count;
        }

        public new IEnumerable<T> Data
        {
            get { return (IEnumerable<T>)base.Data; }
            set { base.Data = value; }
        }
    }
}
