/*
 * Binds each NF-e 4.00 service to its WSDL namespace and its SOAP operations. Every constructor
 * appends the service name to SefazNs.NFe, and every method passes its operation name and its
 * message to the base Send, which also uses that name as the last part of the SOAP action.
 * Messages go in the default nfeDadosMsg element, except the Zip call.
 */
using System.Xml;

namespace JalvaTec.eForms.SEFAZ.WebReferences.Soap
{
    /// <summary>WSDL namespaces of the SEFAZ services.</summary>
    public static class SefazNs
    {
        /// <summary>
        /// Each namespace ends in a slash, so a service name can be appended to it with no
        /// separator.
        /// </summary>
        public const string NFe = "http://www.portalfiscal.inf.br/nfe/wsdl/";
        public const string CTe = "http://www.portalfiscal.inf.br/cte/wsdl/";
        public const string MDFe = "http://www.portalfiscal.inf.br/mdfe/wsdl/";
    }

    // The NF-e 4.00 services have the same operations in every state; the per-state references
    // derive from these.

    public class NFeAutorizacao4Client : SefazSoapClient
    {
        public NFeAutorizacao4Client() : base(SefazNs.NFe + "NFeAutorizacao4") { }

        public XmlNode nfeAutorizacaoLote(XmlNode nfeDadosMsg) => Send("nfeAutorizacaoLote", nfeDadosMsg);

        /// <summary>
        /// Sends the compressed batch as escaped text in an nfeDadosMsgZip element instead of as a
        /// document in nfeDadosMsg.
        /// </summary>
        public XmlNode nfeAutorizacaoLoteZip(string nfeDadosMsgZip) => SendZip("nfeAutorizacaoLoteZip", nfeDadosMsgZip);
    }

    public class NFeRetAutorizacao4Client : SefazSoapClient
    {
        public NFeRetAutorizacao4Client() : base(SefazNs.NFe + "NFeRetAutorizacao4") { }

        public XmlNode nfeRetAutorizacaoLote(XmlNode nfeDadosMsg) => Send("nfeRetAutorizacaoLote", nfeDadosMsg);
    }

    public class NFeConsultaProtocolo4Client : SefazSoapClient
    {
        public NFeConsultaProtocolo4Client() : base(SefazNs.NFe + "NFeConsultaProtocolo4") { }

        public XmlNode nfeConsultaNF(XmlNode nfeDadosMsg) => Send("nfeConsultaNF", nfeDadosMsg);
    }

    public class NFeInutilizacao4Client : SefazSoapClient
    {
        public NFeInutilizacao4Client() : base(SefazNs.NFe + "NFeInutilizacao4") { }

        public XmlNode nfeInutilizacaoNF(XmlNode nfeDadosMsg) => Send("nfeInutilizacaoNF", nfeDadosMsg);
    }

    public class NFeStatusServico4Client : SefazSoapClient
    {
        public NFeStatusServico4Client() : base(SefazNs.NFe + "NFeStatusServico4") { }

        public XmlNode nfeStatusServicoNF(XmlNode nfeDadosMsg) => Send("nfeStatusServicoNF", nfeDadosMsg);
    }

    public class NFeRecepcaoEvento4Client : SefazSoapClient
    {
        public NFeRecepcaoEvento4Client() : base(SefazNs.NFe + "NFeRecepcaoEvento4") { }

        public XmlNode nfeRecepcaoEvento(XmlNode nfeDadosMsg) => Send("nfeRecepcaoEvento", nfeDadosMsg);
    }

    /// <summary>Event reception of the states whose operation is named nfeRecepcaoEventoNF.</summary>
    public class NFeRecepcaoEventoNF4Client : SefazSoapClient
    {
        /// <summary>
        /// Uses the same namespace as NFeRecepcaoEvento4Client, so only the operation name, and
        /// with it the SOAP action, differs.
        /// </summary>
        public NFeRecepcaoEventoNF4Client() : base(SefazNs.NFe + "NFeRecepcaoEvento4") { }

        public XmlNode nfeRecepcaoEventoNF(XmlNode nfeDadosMsg) => Send("nfeRecepcaoEventoNF", nfeDadosMsg);
    }

    public class CadConsultaCadastro4Client : SefazSoapClient
    {
        public CadConsultaCadastro4Client() : base(SefazNs.NFe + "CadConsultaCadastro4") { }

        /// <summary>
        /// The service is CadConsultaCadastro4, but the operation, and so the end of the action, is
        /// consultaCadastro.
        /// </summary>
        public XmlNode consultaCadastro(XmlNode nfeDadosMsg) => Send("consultaCadastro", nfeDadosMsg);
    }
}
