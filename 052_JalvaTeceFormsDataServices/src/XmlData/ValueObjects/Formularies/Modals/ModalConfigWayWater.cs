/*
 * Duplex modal settings with extra counts for NumChMultimodal entries and for document containers.
 * Each count covers first and second pages in single and duplex layouts, and all default to 0.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals
{
    public class ModalConfigWayWater : ModalConfigDuplex
    {
        public int NumChMultimodalInFirstPage { get; set; }
        public int NumChMultimodalInFirstPageDuplex { get; set; }
        public int NumChMultimodalInSecondPage { get; set; }
        public int NumChMultimodalInSecondPageDuplex { get; set; }
        public int NumDocContainersFirstPage { get; set; }
        public int NumDocContainersSecondPage { get; set; }
        public int NumDocContainersFirstPageDuplex { get; set; }
        public int NumDocContainersSecondPageDuplex { get; set; }
    }
}
