/*
 * CT-e counterpart of IWSCaller, with string-returning calls only; WSFactoryCTe always hands out
 * WSCTeDefault.Instance, so neither uf nor url picks the implementation.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.VO;

namespace JalvaTec.eForms.SEFAZ.WebReferences.Interface
{
    /// <summary>
    /// Definição para rrealização das chamadas do WebService do SEFAZ.
    /// </summary>
    internal interface IWSCallerCTe
    {
        string CallWSCTeReceipt(WSParams wsParams);
        
        string CallWSCTeRetReceipt(WSParams wsParams);
        
        string CallWSCTeNullify(WSParams wsParams);
        
        string CallWSCTeConsult(WSParams wsParams);
        
        string CallWSCTeServiceStatus(WSParams wsParams);
        
        string CallWSCTeEventReceipt(WSParams wsParams);
        
        /// <summary>
        /// Reached for WSCTeDFeConsult and its aliases CTeDistributionDFe and DistDFeInt.
        /// </summary>
        string CallWSCTeDFeConsult(WSParams wsParams);
    }
}
