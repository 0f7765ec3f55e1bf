/*
 * Carries the same four dangerous-product page counts as DangerousBurdenVO but as a separate type,
 * so RoadModalVO can hold one of each.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal
{
    public class FractionedDangerousBurdenVO : ModalDataVO
    {
        public FractionedDangerousBurdenVO()
        {

        }
        
        public int DangerousProductsNumberItemsFirstPage { get; set; }

        public int DangerousProductsNumberItemsSecondPage { get; set; }

        public int DangerousProductsNumberItemsFirstPageDuplex { get; set; }

        public int DangerousProductsNumberItemsSecondPageDuplex { get; set; }
    }
}
