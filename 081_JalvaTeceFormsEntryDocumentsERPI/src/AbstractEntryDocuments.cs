/*
 * Base class for document handlers. Each operation takes a document string and an entry job ID,
 * and every default body does nothing, so a subclass overrides only the operations it supports and
 * inherits silent no-ops for the rest.
 */
namespace JalvaTec.eForms.EntryDocuments.ERPIntegration
{
    public abstract class AbstractEntryDocuments
    {
        public virtual void Send(string doc, int entryJobID)
        {
        }

        public virtual void Cancel(string doc, int entryJobID)
        {
        }

        public virtual void CancelCut(string doc, int entryJobID)
        {
        }

        public virtual void Reject(string doc, int entryJobID)
        {
        }

        public virtual void Event(string doc, int entryJobID)
        {
        }

        public virtual void ProcEvent(string doc, int entryJobID)
        {
        }

        public virtual void DestConsult(string doc, int entryJobID)
        {
        }

        public virtual void AuditorNFe(string doc, int entryJobID)
        {
        }

        public virtual void DFe(string doc, int entryJobID)
        {
        }

        /// <summary>
        /// The default sets fileName to null and returns null, so callers must handle null from
        /// subclasses that do not override this.
        /// </summary>
        public virtual string GetIntegrationData(string doc, int entryJobID, out string fileName, CallType callType)
        {
            fileName = null;

            return null;
        }

        public virtual void ADe(string doc, int entryJobID)
        {
        }
    }
}
