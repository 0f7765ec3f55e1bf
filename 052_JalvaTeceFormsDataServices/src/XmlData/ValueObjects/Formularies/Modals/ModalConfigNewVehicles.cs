/*
 * Adds new-vehicle item counts for first and second pages, in single and duplex layouts, on top of
 * the duplex modal settings.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals
{
    public class ModalConfigNewVehicles : ModalConfigDuplex
    {
        public int NewVehiclesNumberItemsFirstPage { get; set; }
        public int NewVehiclesNumberItemsSecondPage { get; set; }
        public int NewVehiclesNumberItemsFirstPageDuplex { get; set; }
        public int NewVehiclesNumberItemsSecondPageDuplex { get; set; }
    }
}
