/*
 * Entity that keeps a log document's printed flag and the date it was printed.
 */
using JalvaTec.eForms.New.Core.VO;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument
{
    public class LogDocumentPrintVO : Entity
    {
        /// <summary>
        /// Document of the log
        /// </summary>
        public virtual LogDocumentVO LogDocument { get; set; }
        public virtual bool PrintedStatus { get; set; }
        public virtual DateTime PrintedDate { get; set; }
    }
}
