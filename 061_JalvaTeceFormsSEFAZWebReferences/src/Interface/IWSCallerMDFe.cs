/*
 * MDF-e counterpart of IWSCaller: WSFactoryMDFe returns WSMDFeDefault.Instance on every call, and
 * WSFacade.CallWSMDFe maps seven kinds onto these seven methods.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.VO;

namespace JalvaTec.eForms.SEFAZ.WebReferences.Interface
{
    /// <summary>
    /// Definição para rrealização das chamadas do WebService do SEFAZ.
    /// </summary>
    internal interface IWSCallerMDFe
    {
        string CallWSMDFeReceipt(WSParams wsParams);

        string CallWSMDFeRetReceipt(WSParams wsParams);

        string CallWSMDFeConsult(WSParams wsParams);

        string CallWSMDFeServiceStatus(WSParams wsParams);

        string CallWSMDFeEventReceipt(WSParams wsParams);

        /// <summary>
        /// Reached for WSMDFEDFe, which is also named distDFeInteresse.
        /// </summary>
        string CallWSMDFeDistribuicaoDFe(WSParams wsParams);

        string CallWSMDFeConsultDocNotClosed(WSParams wsParams);
    }
}
