/*
 * Plain holder for a job's id, name, key, raw entry XML text and optional dynamic field id.
 */
namespace JalvaTec.eForms.DanfeRtcUpdater.Models
{
    public sealed class EntryJobInfo
    {
        public long Id { get; set; }
        public string JobName { get; set; }
        public string JobKey { get; set; }
        public string EntryXml { get; set; }
        public long? DynamicFieldId { get; set; }
    }
}
