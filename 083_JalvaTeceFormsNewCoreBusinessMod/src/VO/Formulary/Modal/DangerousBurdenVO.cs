/*
 * Adds four dangerous-product item counts to the modal data, for the first and second pages, each
 * in simplex and duplex form.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal
{
    public class DangerousBurdenVO : ModalDataVO
    {
        public DangerousBurdenVO()
        {

        }
        public int DangerousProductsNumberItemsFirstPage { get; set; }

        public int DangerousProductsNumberItemsSecondPage { get; set; }

        public int DangerousProductsNumberItemsFirstPageDuplex { get; set; }

        public int DangerousProductsNumberItemsSecondPageDuplex { get; set; }
    }
}
