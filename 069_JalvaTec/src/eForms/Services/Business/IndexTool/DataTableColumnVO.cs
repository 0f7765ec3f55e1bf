/*
 * Holds one column's name and whether it is included; both constructors leave ColumnExists at its
 * default of false, so only a later assignment sets it.
 */
namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public class DataTableColumnVO
    {
        public string Name { get; set; }
        public bool IsInclude { get; set; }
        public bool ColumnExists { get; set; }

        public DataTableColumnVO(string name)
        {
            Name = name;
            IsInclude = false;
        }

        public DataTableColumnVO(string name, bool isInclude)
        {
            Name = name;
            IsInclude = isInclude;
        }
    }
}
