/*
 * One document returned by a DFe consultation, identified by CNPJ, document key and NSU.
 * DocumentKind is a public field that starts at Empty, not a property.
 */
using System;

namespace JalvaTec.eForms.VO.DFeService
{
    public class DFeResultVO
    {
        public DFeResultVO()
        {
        }

        public long Id { get; set; }       
        public string Cnpj { get; set; }
        public string DocumentKey { get; set; }
        public long NSU { get; set; }
        public DateTime ReceiveDate { get; set; }
        public string Document { get; set; }
        public DFeReturnKindEnum DocumentKind = DFeReturnKindEnum.Empty;
        public int Reprocess { get; set; }
    }
}
