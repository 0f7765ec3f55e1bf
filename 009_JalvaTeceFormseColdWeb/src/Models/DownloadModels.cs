using System.Collections.Generic;

namespace JalvaTec.eForms.eColdWeb.Models
{
    /// <summary>
    /// The download form: the selected grid ids ("recordId_..."), the formats ticked, and the hidden
    /// fields telling how many documents are chosen and whether the whole search is meant.
    /// </summary>
    public class DownloadModel
    {
        public string[] id { get; set; }
        public string[] selectedDocumentIds { get; set; }
        public bool chkDanfeDacte { get; set; }
        public bool chkAssociatedDocs { get; set; }
        public bool chkProc { get; set; }
        public bool chkProcCanc { get; set; }
        public bool chkProcEvent { get; set; }
        public bool chkSimplifiedHeader { get; set; }
        public bool chkGroupPDFs { get; set; }
        public bool chkOtherPDFs { get; set; }
        public string associateDocs { get; set; }
        public bool AllEvents { get; set; }
        public int hfCountDocs { get; set; }
        public bool hfIsAllSearch { get; set; }
        public string txtRequestName { get; set; }
        /// <summary>The file made for a direct download.</summary>
        public string filename { get; set; }
        /// <summary>The PDFs of a single document, shown before download.</summary>
        public List<DownloadDocumentGridModel> Documents { get; set; }
    }

    /// <summary>The e-mail form: the download choices plus account, receivers, subject and body.</summary>
    public class EmailModel
    {
        public string[] id { get; set; }
        public string[] selectedDocumentIds { get; set; }
        public bool chkDanfeDacte { get; set; }
        public bool chkAssociatedDocs { get; set; }
        public bool chkProc { get; set; }
        public bool chkProcCanc { get; set; }
        public bool chkProcEvent { get; set; }
        public bool chkSimplifiedHeader { get; set; }
        public bool AllEvents { get; set; }
        public int hfCountDocs { get; set; }
        public bool hfIsAllSearch { get; set; }
        public string txtRequestName { get; set; }
        /// <summary>1 when the user may edit the message, else 0.</summary>
        public int chkMailEditable { get; set; }
        public int ddlEmailAccount { get; set; }
        /// <summary>Receivers separated by ';'.</summary>
        public string txtReceiver { get; set; }
        public string txtSubject { get; set; }
        public string txtBody { get; set; }
        public string[] attachmentFileNames { get; set; }
        public List<DownloadDocumentGridModel> Documents { get; set; }
    }

    /// <summary>One PDF of a document (the fiscal document or an associated one) and its page images.</summary>
    public class DownloadDocumentGridModel
    {
        public DownloadDocumentGridModel()
        {
            Images = new List<DownloadImageGridModel>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string DocumentType { get; set; }
        public string PdfFileName { get; set; }
        public string PdfFilePath { get; set; }
        public int NumberOfPages { get; set; }
        public List<DownloadImageGridModel> Images { get; set; }
    }

    /// <summary>One page image of a PDF, with whether the viewer can go back or on from it.</summary>
    public class DownloadImageGridModel
    {
        public int Id { get; set; }
        public string ImageFilePath { get; set; }
        public bool CanBack { get; set; }
        public bool CanNext { get; set; }
    }

    /// <summary>A report request: which report, its name and how many documents it covers.</summary>
    public class ReportModel
    {
        public ReportEnum ReportType { get; set; }
        public string ReportName { get; set; }
        public string RequestName { get; set; }
        public int CountDocs { get; set; }
    }
}
