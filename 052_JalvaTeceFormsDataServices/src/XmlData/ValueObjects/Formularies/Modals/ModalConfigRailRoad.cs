/*
 * Duplex modal settings plus four Vagoes counts covering first and second pages in single and
 * duplex layouts.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals
{
    public class ModalConfigRailRoad : ModalConfigDuplex
    {
        public int VagoesFirstPage { get; set; }
        public int VagoesSecondPage { get; set; }
        public int VagoesFirstPageDuplex { get; set; }
        public int VagoesSecondPageDuplex { get; set; }
    }
}
