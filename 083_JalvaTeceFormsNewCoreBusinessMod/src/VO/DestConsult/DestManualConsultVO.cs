/*
 * Manual destination consult; it adds nothing to DestConsultVO except its own type.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.DestConsult
{
    public class DestManualConsultVO : DestConsultVO
    {
    }
}
