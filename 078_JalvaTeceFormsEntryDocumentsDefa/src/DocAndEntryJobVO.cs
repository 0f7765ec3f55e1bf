/*
 * Carries one queued work item to a worker: the document text, its entry job id and the
 * integration settings resolved for that job.
 */
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.eForms.EntryDocuments.DefaultIntegration
{
    public class DocAndEntryJobVO
    {
        public DocAndEntryJobVO()
        {
        }

        public DocAndEntryJobVO(string doc, int id)
        {
            this.Doc = doc;
            this.EntryJobID = id;
        }

        public int EntryJobID { get; set; }

        public string Doc { get; set; }

        public DefaultIntegrationVO ConfigVO { get; set; }
    }
}
