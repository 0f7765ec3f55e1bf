/*
 * Declares a parameterless, void-returning delegate type; any method with that shape can be
 * assigned.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Validate
{
    public delegate void CustomVerify();
}
