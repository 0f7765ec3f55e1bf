/*
 * Same order as ClearableFielsType, so NFe is 0, CTe 1, All 2 and MDFe 3.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.FormatField
{
    public enum FormatFieldsType
    {
        NFe,
        CTe,
        All,
        MDFe
    }
}
