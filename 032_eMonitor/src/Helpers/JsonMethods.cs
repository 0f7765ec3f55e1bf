using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace eMonitor.Helpers
{
    public static class JsonMethods
    {
        /// <summary>
        /// Converte uma coleção de linhas no formato Json
        /// </summary>
        public static List<Dictionary<string, object>> ToJson(this DataRow[] rows)
        {
            var rowsCollection = new List<Dictionary<string, object>>();

            foreach (var row in rows)
            {
                // Deleted rows are skipped because reading their current fields throws.
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                var rowDictionary = new Dictionary<string, object>();

                // Keys are column names, which are unique within a table, so Add does not hit a
                // duplicate key.
                for (var i = 0; i < row.Table.Columns.Count; i++)
                {
                    rowDictionary.Add(row.Table.Columns[i].ColumnName, row[i]);
                }

                rowsCollection.Add(rowDictionary);
            }

            return rowsCollection;
        }

        /// <summary>
        /// Converte uma coleção de linhas no formato Json
        /// </summary>
        public static List<Dictionary<string, object>> ToJson(this IEnumerable<DataRow> rows)
        {
            return ToJson(rows.ToArray());
        }

        /// <summary>
        /// Converte uma coleção de linhas no formato Json
        /// </summary>
        public static List<Dictionary<string, object>> ToJson(this DataRowCollection rows)
        {
            return ToJson(rows.Cast<DataRow>().ToArray());
        }

        /// <summary>
        /// Converte uma tabela no formato Json
        /// </summary>
        public static Dictionary<string, object> ToJson(this DataTable table)
        {
            // Select() with no filter returns the table's current rows. The result is wrapped
            // under the table name, e.g. { "Orders": [ {col: val}, ... ] }.
            var tableDictionary = new Dictionary<string, object> { { table.TableName, table.Select().ToJson() } };

            return tableDictionary;
        }

        /// <summary>
        /// Converte um DataSet com várias tabelas no formato Json
        /// </summary>
        public static Dictionary<string, object> ToJson(this DataSet data)
        {
            var dataDictionary = new Dictionary<string, object>();

            foreach (DataTable table in data.Tables)
            {
                // Each table is keyed by its name. Two tables with the same name would make Add
                // throw.
                dataDictionary.Add(table.TableName, table.ToJson());
            }

            return dataDictionary;
        }
    }
}
