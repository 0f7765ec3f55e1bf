/*
 * Adds four dangerous-product item counts, for first and second pages in single and duplex
 * layouts, to the duplex modal settings.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals
{
    public class ModalConfigDangerousBurden : ModalConfigDuplex
    {
        public int DangerousProductsNumberItemsFirstPage { get; set; }
        public int DangerousProductsNumberItemsSecondPage { get; set; }
        public int DangerousProductsNumberItemsFirstPageDuplex { get; set; }
        public int DangerousProductsNumberItemsSecondPageDuplex { get; set; }
    }
}
