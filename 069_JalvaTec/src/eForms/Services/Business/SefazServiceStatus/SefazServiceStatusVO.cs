/*
 * Holds one SEFAZ service-status consult: the branch ID used to find the job, the request XML the
 * manager parses and sends, the response XML, the consult time and the status.
 */
using System;

namespace JalvaTec.eForms.Services.Business.SefazServiceStatus
{
    public class SefazServiceStatusVO
    {
        public long Id { get; set; }
        public long IdFilial { get; set; }
        public string Cnpj { get; set; }
        public short KindFilial { get; set; }
        public string ConsultXml { get; set; }
        public string RetXml { get; set; }
        public DateTime ConsultDate { get; set; }
        public ConsultServiceStatusEnum Status { get; set; }
    }
}
