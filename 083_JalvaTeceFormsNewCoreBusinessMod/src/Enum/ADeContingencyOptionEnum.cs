/*
 * Three ADe contingency options with explicit values 0 to 2.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum ADeContingencyOptionEnum
    {
        WaitADe = 0,
        RejectDocuments = 1,
        IgnoreADe = 2,
    }
}
