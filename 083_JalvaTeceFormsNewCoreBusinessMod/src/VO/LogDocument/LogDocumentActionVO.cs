/*
 * Entity that records one action on a log document: when it happened, which kind of action it was,
 * and the user name.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.VO;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument
{
    public class LogDocumentActionVO : Entity
    {
        public virtual LogDocumentVO LogDocument { get; set; }
        public virtual DateTime ActionDate { get; set; }
        public virtual LogDocumentAction Kind { get; set; }
        public virtual string Username { get; set; }
    }
}
