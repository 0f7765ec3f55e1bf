/*
 * Nests a BurdenVO and a NewVehiclesVO; neither is created here, so both start null.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal
{
    public class RoadModal300VO : ModalDataVO
    {
        public BurdenVO Burden { get; set; }
        public NewVehiclesVO NewVehicles { get; set; }
    }
}
