/*
 * Simple id and description pair, set through its only constructor; both properties stay writable
 * afterwards.
 */
namespace JalvaTec.eForms.VO.Telerik
{
    public class DropDownItem
    {
        public int Id { get; set; }

        public string Description { get; set; }

        public DropDownItem(int id, string description)
        {
            Id = id;
            Description = description;
        }
    }
}
