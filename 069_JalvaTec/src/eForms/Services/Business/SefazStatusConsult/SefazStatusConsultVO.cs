/*
 * Holds one SEFAZ status consult for a document key. It carries the CNPJ as a string and as
 * nullable base, order and check-digit parts, plus the response XML, file name, tracking, status
 * and error description. The CNPJ members are virtual, so derived types can override them.
 */
using System;

namespace JalvaTec.eForms.Services.Business.SefazStatusConsult
{
    public class SefazStatusConsultVO
    {
        public long Id { get; set; }
        public string Cnpj { get; set; }
        public string DocumentKey { get; set; }
        public short KindFilial { get; set; }
        public string RetXml { get; set; }
        public DateTime ConsultDate { get; set; }
        public string FileName { get; set; }
        public string Tracking { get; set; }
        public SefazStatusConsultEnum Status { get; set; }
        public string DescriptionError { get; set; }

        public virtual string CNPJStr { get; set; }
        public virtual long? CNPJBase { get; set; }
        public virtual int? CNPJOrdem { get; set; }
        public virtual int? CNPJDV { get; set; }
    }
}
