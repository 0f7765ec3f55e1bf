/*
 * Adds wagon counts for the first and second pages, each in simplex and duplex form, to the modal
 * data.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal
{
    public class RailRoadModalVO : ModalDataVO
    {
        public int VagoesFirstPage { get; set; }

        public int VagoesSecondPage { get; set; }

        public int VagoesFirstPageDuplex { get; set; }

        public int VagoesSecondPageDuplex { get; set; }
    }
}
