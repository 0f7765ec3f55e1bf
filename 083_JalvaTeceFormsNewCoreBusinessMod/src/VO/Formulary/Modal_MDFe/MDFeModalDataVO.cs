/*
 * Holds MDF-e layout file names for the first and second pages and the origin-document item count
 * for each.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal_MDFe
{
    public class MDFeModalDataVO
    {
        public string FileName { get; set; }

        public string SecondFileName { get; set; }

        public int DocOriginNumberItemsFirstPage { get; set; }

        public int DocOriginNumberItemsSecondPage { get; set; }
    }
}
