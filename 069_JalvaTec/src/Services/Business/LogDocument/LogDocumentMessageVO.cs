/*
 * Holds one logged message tied to a document and a process; when the linked Document or Process
 * object is set, its ID overrides the stored one, and the description is capped at 500 characters.
 */
using System;

using JalvaTec.Util;

using JalvaTec.eFormsMessages;

using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.Process;

namespace JalvaTec.Services.Business.LogDocument {
  public class LogDocumentMessageVO {

    private long _documentId;
    private long _processId;
    private String _messageDesc;

    public LogDocumentMessageVO() {
      MessageDesc = string.Empty;
    }

    public MessageFactoryType Kind { get; set; }
    public Int32 MessageCode { get; set; }
    public Int64 MessageId { get; set; }

    public LogDocumentVO Document { get; set; }
    public Int64 DocumentId {
      // When Document is set, its DocumentId wins and is cached in the field, so a later null
      // Document still returns that last cached value.
      get { if (Document != null) _documentId = Document.DocumentId; return _documentId; }
      set { _documentId = value; }
    }

    public DateTime MessageDate { get; set; }
    public String MessageDesc {
      get { return _messageDesc; }
      // A 600-character text keeps its first 500 characters, and null is stored as null.
      set { _messageDesc = value != null ? value.Substring(0, Math.Min(500, value.Length)) : value; }
    }
    public MessageType MessageType { get; set; }

    public NewProcessVO Process { get; set; }
    public Int64 ProcessId {
      get { if (Process != null) _processId = Process.ProcessID; return _processId; }
      set { _processId = value; }
    }
    public StatusMessages Status { get; set; }
  }
}
