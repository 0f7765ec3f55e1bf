/*
 * Declares what one SEFAZ endpoint family must offer, as sixteen Get/Call pairs that each take the
 * same WSParams. WSFactory returns an implementation, and WSFacade maps each of sixteen WSKindEnum
 * values to one member of a pair.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.VO;

namespace JalvaTec.eForms.SEFAZ.WebReferences.Interface
{
    /// <summary>
    /// Definição para rrealização das chamadas do WebService do SEFAZ.
    /// </summary>
    internal interface IWSCaller
    {
        /// <summary>
        /// Get members return an object and back WSFacade.GetWS, while the matching Call member
        /// returns the reply as a string and backs WSFacade.CallWS.
        /// </summary>
        object GetWSAuthorize(WSParams wsParams);
        
        string CallWSAuthorize(WSParams wsParams);
        
        object GetWSRetAuthorize(WSParams wsParams);

        string CallWSRetAuthorize(WSParams wsParams);
        
        object GetWSReceipt(WSParams wsParams);

        string CallWSReceipt(WSParams wsParams);

        object GetWSRetReceipt(WSParams wsParams);

        string CallWSRetReceipt(WSParams wsParams);
        
        object GetWSCancel(WSParams wsParams);

        string CallWSCancel(WSParams wsParams);

        object GetWSConsult(WSParams wsParams);
        
        string CallWSConsult(WSParams wsParams);

        object GetWSNullify(WSParams wsParams);

        string CallWSNullify(WSParams wsParams);

        object GetWSRegisterConsult(WSParams wsParams);

        string CallWSRegisterConsult(WSParams wsParams);

        object GetWSServiceStatus(WSParams wsParams);
        
        string CallWSServiceStatus(WSParams wsParams);

        object GetWSEventReceipt(WSParams wsParams);

        string CallWSEventReceipt(WSParams wsParams);

        object GetWSDownload(WSParams wsParams);

        string CallWSDownload(WSParams wsParams);

        object GetWSDestConsult(WSParams wsParams);

        string CallWSDestConsult(WSParams wsParams);

        object GetWSDFeConsult(WSParams wsParams);

        string CallWSDFeConsult(WSParams wsParams);

        object GetWSRecopi(WSParams wsParams);

        string CallWSRecopi(WSParams wsParams);

        object GetWSCheckout(WSParams wsParams);

        string CallWSCheckout(WSParams wsParams);

        /// <summary>
        /// A kind with no pair here, such as the CT-e and MDF-e kinds, makes WSFacade.CallWS and
        /// GetWS return null without calling this interface.
        /// </summary>
        object GetWSCancCheckout(WSParams wsParams);

        string CallWSCancCheckout(WSParams wsParams);
    }
}
