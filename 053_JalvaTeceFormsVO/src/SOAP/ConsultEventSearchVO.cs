/*
 * Pairs a SOAP exchange record with the XML returned for an event search.
 */
namespace JalvaTec.eForms.VO.SOAP
{
    public class ConsultEventSearchVO
    {
        public ConsultEventSearchVO()
        {
        }

        public SoapVO Soap { get; set; }
        public string XmlReturn { get; set; }
    }
}
