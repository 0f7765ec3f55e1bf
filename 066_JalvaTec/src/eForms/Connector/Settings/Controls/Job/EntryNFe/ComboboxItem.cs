/*
 * Pairs a shown label with a stored value; ToString returns Text, so combo boxes display the
 * label.
 */
namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public class ComboboxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override  string ToString()
        {
            return Text;
        }
    }
}
