/*
 * Entry document record for a destination company, linking a log document to its corporate name
 * and two total values. The destination CNPJ appears as a long, as a string and as three nullable
 * parts.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Entry
{
    public class EntryDocumentVO : JalvaTec.eForms.New.Core.VO.Entity
    {

        public virtual long CnpjDest { get; set; }

        public virtual double TotalValue { get; set; }

        public virtual double TotalValueDFe { get; set; }

        public virtual string CorporateName { get; set; }

        public virtual LogDocumentVO LogDocument { get; set; }

        public virtual string CnpjDestStr { get; set; }

        public virtual long? CnpjDestBase { get; set; }

        public virtual int? CnpjDestOrdem { get; set; }

        public virtual int? CnpjDestDv { get; set; }
    }
}
