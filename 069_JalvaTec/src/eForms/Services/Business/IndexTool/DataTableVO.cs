/*
 * Describes one table by name, with its controlled and uncontrolled index lists and the serialized
 * connection settings that go with it.
 */
using System.Collections.Generic;

// INDEX TOOL
namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public class DataTableVO
    {
        public string Name { get; set; }
        public List<DataTableIndexVO> Indexs { get; set; }
        public List<DataTableIndexVO> IndexsNotControled { get; set; }
        public bool TableExists { get; set; }
        public string ConnectionXml { get; set; }

        public DataTableVO(string name, string connectionXml)
        {
            Indexs = new List<DataTableIndexVO>();
            IndexsNotControled = new List<DataTableIndexVO>();
            // TableExists starts true, unlike IndexExists on each index, which starts false; both
            // index lists start empty rather than null.
            TableExists = true;
            Name = name;
            ConnectionXml = connectionXml;
        }
    }
}
