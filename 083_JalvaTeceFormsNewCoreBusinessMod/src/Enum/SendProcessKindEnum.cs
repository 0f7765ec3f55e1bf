/*
 * Names send process kinds; values are implicit, so reordering members changes their integers.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum SendProcessKindEnum
    {
        Normal,
        NormalInsertedInALot,
        Contingency,
        SVC,
        SVCInsertedInALot
    }
}
