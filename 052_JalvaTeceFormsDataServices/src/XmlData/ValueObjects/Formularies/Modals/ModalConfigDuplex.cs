/*
 * Extends the base modal settings with document-origin item counts for duplex first and second
 * pages.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals
{
    public class ModalConfigDuplex : ModalConfigBase
    {
        public int DocOriginNumberItemsFirstPageDuplex { get; set; }
        public int DocOriginNumberItemsSecondPageDuplex { get; set; }
    }
}
