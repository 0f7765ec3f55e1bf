/*
 * Internal MDFe search record type; every field comes from DocSearchVO.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.DocSearch
{
    internal class DocSearchMDFeVO : DocSearchVO
    {
    }
}
