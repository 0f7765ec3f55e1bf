/*
 * Names two SVC kinds with fixed integers seven and eight; no member is zero.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum SVCKindEnum
    {
        SVCRS = 7,
        SVCSP = 8
    }
}
