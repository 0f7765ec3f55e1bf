/*
 * Adds nothing to ModalDataVO; only its type sets it apart.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal
{
    public class WaySewerModalVO : ModalDataVO
    {

    }
}
