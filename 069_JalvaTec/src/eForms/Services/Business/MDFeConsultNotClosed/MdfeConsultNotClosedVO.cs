/*
 * Plain record of one MDF-e "not closed" consultation: the CNPJ that was queried, the returned
 * XML, the file and tracking data, and the outcome status with an error description.
 */
using System;

namespace JalvaTec.eForms.Services.Business.MDFeConsultNotClosed
{
    public class MdfeConsultNotClosedVO
    {
        public long Id { get; set; }
        public long ProcessId { get; set; }
        public string Cnpj { get; set; }
        public short KindFilial { get; set; }
        public string RetXml { get; set; }
        public DateTime ConsultDate { get; set; }
        public string FileName { get; set; }
        public string Tracking { get; set; }
        public MdfeConsultNotClosedEnum Status { get; set; }
        public string DescriptionError { get; set; }
    }
}
