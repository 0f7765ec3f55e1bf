/*
 * Message attached to a log document, with its kind, code, type, status and date, optionally
 * linked to a process.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.VO;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument
{
    public class LogDocumentMessageVO : Entity
    {
        public virtual MessageKindEnum Kind { get; set; }
        public virtual int MessageCode { get; set; }
        public virtual LogDocumentVO Document { get; set; }
        public virtual long LogDocId { get; set; }
        public virtual DateTime MessageDate { get; set; }
        public virtual string MessageDesc { get; set; }
        public virtual MessageType MessageType { get; set; }
        public virtual ProcessVO Process { get; set; }
        public virtual long? ProcessIdNullable { get; set; }
        /// <summary>
        /// The read checks three sources in order: the stored nullable id, then Process.Id, then 0.
        /// For example, with no stored id and Process.Id 7 it returns 7. Any write of zero or less
        /// clears the stored id.
        /// </summary>
        public virtual long ProcessId
        {
            get { return ProcessIdNullable.HasValue ? ProcessIdNullable.Value : this.Process == null ? 0 : this.Process.Id; }
            set { ProcessIdNullable = value <= 0 ? (long?)null : value; }
        }
        public virtual StatusMessages Status { get; set; }
    }
}
