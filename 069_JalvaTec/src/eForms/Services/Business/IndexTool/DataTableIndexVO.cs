/*
 * Describes one index by its name, its included and uncontrolled column lists, its creation
 * script, whether it exists and a job description.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public class DataTableIndexVO
    {
        public string Name { get; set; }
        public List<DataTableColumnVO> Columns { get; set; }
        public List<DataTableColumnVO> ColumnsNotControled { get; set; }
        public string ScriptCreate { get; set; }
        public bool IndexExists { get; set; }
        public string JobCreatedDesc { get; set; }

        /// <summary>
        /// Both column lists start empty rather than null, and IndexExists starts false until
        /// something sets it.
        /// </summary>
        public DataTableIndexVO(string name)
        {
            Columns = new List<DataTableColumnVO>();
            ColumnsNotControled = new List<DataTableColumnVO>();
            IndexExists = false;
            Name = name;
        }
    }
}
