/*
 * Adds new-vehicle item counts for the first and second pages, in simplex and duplex form, to the
 * modal data.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal
{
    public class NewVehiclesVO : ModalDataVO
    {
        public int NewVehiclesNumberItemsFirstPage { get; set; }

        public int NewVehiclesNumberItemsSecondPage { get; set; }

        public int NewVehiclesNumberItemsFirstPageDuplex { get; set; }

        public int NewVehiclesNumberItemsSecondPageDuplex { get; set; }
    }
}
