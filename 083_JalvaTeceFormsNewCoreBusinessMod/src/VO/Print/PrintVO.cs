/*
 * Record of one print of a log document, with its date and user name.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.VO;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Print
{
    public class PrintVO : Entity
    {
        public virtual LogDocumentVO LogDocument { get; set; }
        public virtual DateTime PrintDate { get; set; }
        public virtual string Username { get; set; }
    }
}
