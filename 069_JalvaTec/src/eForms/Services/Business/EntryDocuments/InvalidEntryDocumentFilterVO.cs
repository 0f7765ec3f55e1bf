using System;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// Filter criteria for the invalid incoming-document listing. Each field is set independently.
    /// </summary>
    public class InvalidEntryDocumentFilterVO
    {
        public long[] JobIds { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string EmailSender { get; set; }
        public string CNPJEmit { get; set; }
        public string CNPJDest { get; set; }
        public bool OnlyDocumentsXML { get; set; }
        /// <summary>Set by the eMonitor's invalid entries screen; no query of this version reads it.</summary>
        public string ResubmitProcessingStatus { get; set; }
    }
}
