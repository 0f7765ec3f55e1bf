/*
 * Three ADe queue kinds: Send 0, Consult 1 and Return 2.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum ADeQueueKindEnum
    {
        Send = 0,
        Consult = 1,
        Return = 2,
    }
}
