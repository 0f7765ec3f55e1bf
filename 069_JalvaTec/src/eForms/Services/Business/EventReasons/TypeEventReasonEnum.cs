/*
 * Holds a single reason type, CCe, numbered 1, so the value 0 matches no member.
 */
namespace JalvaTec.eForms.Services.Business.EventReasons
{
    public enum TypeEventReasonEnum
    {
        CCe = 1
    }
}
