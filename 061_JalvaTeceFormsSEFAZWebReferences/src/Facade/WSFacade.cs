using JalvaTec.eForms.SEFAZ.WebReferences.Enum;
using JalvaTec.eForms.SEFAZ.WebReferences.Factory;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;

namespace JalvaTec.eForms.SEFAZ.WebReferences.Facade
{
    /// <summary>
    /// Classe que realiza a comunicação com o WebService do SEFAZ.
    /// </summary>
    public class WSFacade
    {
        /// <summary>
        /// Realiza a chamada do WebService do SEFAZ de acordo com a UF e ambiente.
        /// </summary>
        /// <param name="wsParams">Parâmetros da chamada do Web Service</param>
        /// <returns>Retorno do Web Service em forma de XML</returns>
        public static string CallWS(WSParams wsParams)
        {
            // Caller selection happens before the kind is checked, so an address or state problem
            // surfaces even for a kind that would return null.
            var ws = WSFactory.GetWSClass(wsParams.Uf, wsParams.AmbientType, wsParams.IsContingency, wsParams.Url, wsParams.UseSVRS);

            // Only NF-e kinds are handled here; CT-e and MDF-e kinds, and the Epec and synchronous
            // kinds, reach the default branch.
            switch (wsParams.WsKind)
            {
                case WSKindEnum.WSAuthorize:
                    return ws.CallWSAuthorize(wsParams);
                case WSKindEnum.WSRetAuthorize:
                    return ws.CallWSRetAuthorize(wsParams);
                case WSKindEnum.WSReceipt:
                    return ws.CallWSReceipt(wsParams);
                case WSKindEnum.WSRetReceipt:
                    return ws.CallWSRetReceipt(wsParams);
                case WSKindEnum.WSCancel:
                    return ws.CallWSCancel(wsParams);
                case WSKindEnum.WSConsult:
                    return ws.CallWSConsult(wsParams);
                case WSKindEnum.WSNullify:
                    return ws.CallWSNullify(wsParams);
                case WSKindEnum.WSRegisterConsult:
                    return ws.CallWSRegisterConsult(wsParams);
                case WSKindEnum.WSServiceStatus:
                    return ws.CallWSServiceStatus(wsParams);
                case WSKindEnum.WSEventReceipt:
                    return ws.CallWSEventReceipt(wsParams);
                case WSKindEnum.WSDownload:
                    return ws.CallWSDownload(wsParams);
                case WSKindEnum.WSDestConsult:
                    return ws.CallWSDestConsult(wsParams);
                case WSKindEnum.WSDFeConsult:
                    return ws.CallWSDFeConsult(wsParams);
                case WSKindEnum.WSRecopi:
                    return ws.CallWSRecopi(wsParams);
                case WSKindEnum.WSCheckout:
                    return ws.CallWSCheckout(wsParams);
                case WSKindEnum.WSCancCheckout:
                    return ws.CallWSCancCheckout(wsParams);
                default:
                    // Unhandled kinds return null instead of throwing, so callers must check for
                    // null.
                    return null;
            }
        }

        /// <summary>
        /// Realiza a chamada do WebService do SEFAZ de acordo com a UF e ambiente.
        /// </summary>
        /// <param name="wsParams">Parâmetros da chamada do Web Service</param>
        /// <returns>Retorna objeto com resultado do Web Service</returns>
        public static object GetWS(WSParams wsParams)
        {
            // Returns the service object itself rather than its reply, using the same caller
            // selection as CallWS.
            var ws = WSFactory.GetWSClass(wsParams.Uf, wsParams.AmbientType, wsParams.IsContingency, wsParams.Url, wsParams.UseSVRS);

            switch (wsParams.WsKind)
            {
                case WSKindEnum.WSAuthorize:
                    return ws.GetWSAuthorize(wsParams);
                case WSKindEnum.WSRetAuthorize:
                    return ws.GetWSRetAuthorize(wsParams);
                case WSKindEnum.WSReceipt:
                    return ws.GetWSReceipt(wsParams);
                case WSKindEnum.WSRetReceipt:
                    return ws.GetWSRetReceipt(wsParams);
                case WSKindEnum.WSCancel:
                    return ws.GetWSCancel(wsParams);
                case WSKindEnum.WSConsult:
                    return ws.GetWSConsult(wsParams);
                case WSKindEnum.WSNullify:
                    return ws.GetWSNullify(wsParams);
                case WSKindEnum.WSRegisterConsult:
                    return ws.GetWSRegisterConsult(wsParams);
                case WSKindEnum.WSServiceStatus:
                    return ws.GetWSServiceStatus(wsParams);
                case WSKindEnum.WSEventReceipt:
                    return ws.GetWSEventReceipt(wsParams);
                case WSKindEnum.WSDownload:
                    return ws.GetWSDownload(wsParams);
                case WSKindEnum.WSDestConsult:
                    return ws.GetWSDestConsult(wsParams);
                case WSKindEnum.WSDFeConsult:
                    return ws.GetWSDFeConsult(wsParams);
                case WSKindEnum.WSRecopi:
                    return ws.GetWSRecopi(wsParams);
                case WSKindEnum.WSCheckout:
                    return ws.GetWSCheckout(wsParams);
                case WSKindEnum.WSCancCheckout:
                    return ws.GetWSCancCheckout(wsParams);
                default:
                    // Unhandled kinds return null here as in CallWS.
                    return null;
            }
        }

        /// <summary>
        /// Realiza a chamada do WebService do SEFAZ de acordo com a UF e ambiente.
        /// </summary>
        /// <param name="wsParams">Parâmetros da chamada do Web Service</param>
        /// <returns>Retorno do Web Service em forma de XML</returns>
        public static string CallWSCTe(WSParams wsParams)
        {
            // The CT-e caller ignores state, contingency and address in wsParams; only WsKind is
            // used.
            var ws = WSFactoryCTe.GetWSClass();

            // The CT-e Epec and synchronous kinds are not handled and fall to the default branch.
            switch (wsParams.WsKind)
            {
                case WSKindEnum.WSCTeReceipt:
                    return ws.CallWSCTeReceipt(wsParams);
                case WSKindEnum.WSCTeRetReceipt:
                    return ws.CallWSCTeRetReceipt(wsParams);
                case WSKindEnum.WSCTeNullify:
                    return ws.CallWSCTeNullify(wsParams);
                case WSKindEnum.WSCTeConsult:
                    return ws.CallWSCTeConsult(wsParams);
                case WSKindEnum.WSCTeServiceStatus:
                    return ws.CallWSCTeServiceStatus(wsParams);
                case WSKindEnum.WSCTeEventReceipt:
                    return ws.CallWSCTeEventReceipt(wsParams);
                case WSKindEnum.WSCTeDFeConsult:
                    return ws.CallWSCTeDFeConsult(wsParams);
                default:
                    // NF-e, MDF-e or unhandled CT-e kinds return null rather than throwing.
                    return null;
            }
        }

        /// <summary>
        /// Realiza a chamada do WebService do SEFAZ de acordo com a UF e ambiente.
        /// </summary>
        /// <param name="wsParams">Parâmetros da chamada do Web Service</param>
        /// <returns>Retorno do Web Service em forma de XML</returns>
        public static string CallWSMDFe(WSParams wsParams)
        {
            // The MDF-e caller ignores state, contingency and address in wsParams; only WsKind is
            // used.
            var ws = WSFactoryMDFe.GetWSClass();

            // The MDF-e synchronous kind is not handled and falls to the default branch.
            switch (wsParams.WsKind)
            {
                case WSKindEnum.WSMDFeReceipt:
                    return ws.CallWSMDFeReceipt(wsParams);
                case WSKindEnum.WSMDFeRetReceipt:
                    return ws.CallWSMDFeRetReceipt(wsParams);
                case WSKindEnum.WSMDFeConsult:
                    return ws.CallWSMDFeConsult(wsParams);
                case WSKindEnum.WSMDFeServiceStatus:
                    return ws.CallWSMDFeServiceStatus(wsParams);
                case WSKindEnum.WSMDFeEventReceipt:
                    return ws.CallWSMDFeEventReceipt(wsParams);
                case WSKindEnum.WSMDFeConsultDocNotClosed:
                    return ws.CallWSMDFeConsultDocNotClosed(wsParams);
                case WSKindEnum.WSMDFEDFe:
                    return ws.CallWSMDFeDistribuicaoDFe(wsParams);
                default:
                    // NF-e, CT-e or unhandled MDF-e kinds return null rather than throwing.
                    return null;
            }
        }
    }
}
