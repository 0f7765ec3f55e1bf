/*
 * Document kinds for clearable fields; All comes before MDFe, so MDFe equals three.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.ClearableFields
{
    public enum ClearableFielsType
    {
        NFe,
        CTe,
        All, 
        MDFe
    }
}
