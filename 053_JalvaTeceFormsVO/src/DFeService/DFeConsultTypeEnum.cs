/*
 * Lists how a DFe consult is keyed, with None as 0.
 */
namespace JalvaTec.eForms.VO.DFeService
{
    public enum DFeConsultTypeEnum
    {
        None,
        ultNSU,
        NSU,
        chNFe
    }
}
