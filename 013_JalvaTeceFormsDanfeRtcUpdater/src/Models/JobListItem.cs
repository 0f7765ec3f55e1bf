/*
 * Lightweight job record with a display string. Kind 10 is labelled "Recepção" and every other
 * kind "Emissão", so id 5 named X prints "5 - X (Emissão)".
 */
namespace JalvaTec.eForms.DanfeRtcUpdater.Models
{
    public sealed class JobListItem
    {
        public long Id { get; set; }
        public string JobName { get; set; }
        public string JobKey { get; set; }
        public int Kind { get; set; }
        public long? DynamicFieldId { get; set; }

        public string KindLabel
        {
            get { return Kind == 10 ? "Recepção" : "Emissão"; }
        }

        public override string ToString()
        {
            return Id + " - " + JobName + " (" + KindLabel + ")";
        }
    }
}
