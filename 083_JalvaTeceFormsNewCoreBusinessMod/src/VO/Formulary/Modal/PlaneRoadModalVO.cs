/*
 * Modal data that nests one DangerousBurdenVO, which is null until assigned.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal
{
    public class PlaneRoadModalVO : ModalDataVO
    {
        public DangerousBurdenVO DangerousBurden { get; set; }
    }
}
