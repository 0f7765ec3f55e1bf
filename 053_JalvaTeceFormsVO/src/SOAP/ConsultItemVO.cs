/*
 * Describes one item to consult: its key, identifier, file name, event type, range nullify flag,
 * and the CNPJs and job kind involved.
 */
namespace JalvaTec.eForms.VO.SOAP
{
    public class ConsultItemVO
    {
        public ConsultItemVO()
        {
        }
        public string Key { get; set; }
        public string Identifier { get; set; }
        public string FileName { get; set; }
        public string TpEvent { get; set; }
        public bool RangeNullify { get; set; }

        public string DfeConsultCNPJ { get; set; }

        public int KindJob { get; set; }

        public string JobCNPJ { get; set; }
    }
}
