// Web references to the NF-e services before 4.00 (national, Paraná 3.10, Bahia 3.10) and the
// national download, recipient, distribution, RECOPI and exit-register services.
using System.Xml;
using JalvaTec.eForms.SEFAZ.WebReferences.Soap;

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeAutorizacao
{
    /// <summary>
    /// Header type for this namespace alone. Every pre-4.00 NF-e client below declares its own
    /// nfeCabecMsg, and these types cannot be interchanged.
    /// </summary>
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// The pre-4.00 NF-e clients pass only the service namespace to the base constructor, without
    /// the element name argument that the CT-e and MDF-e clients give.
    /// </summary>
    public class NfeAutorizacao : SefazSoapClient
    {
        public NfeAutorizacao() : base(SefazNs.NFe + "NfeAutorizacao") { }

        /// <summary>
        /// Read each time a call runs, so both operations of this client send whatever header is
        /// set at that moment.
        /// </summary>
        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        /// <summary>
        /// Sends the node under "nfeAutorizacaoLote" with the current header and returns the reply
        /// node unchanged.
        /// </summary>
        public XmlNode nfeAutorizacaoLote(XmlNode dadosMsg) => Send("nfeAutorizacaoLote", dadosMsg, nfeCabecMsgValue);

        /// <summary>
        /// The zip variant takes the payload as a string and still sends the current header. Its
        /// operation uses mixed-case "Zip".
        /// </summary>
        public XmlNode nfeAutorizacaoLoteZip(string nfeDadosMsgZip) => SendZip("nfeAutorizacaoLoteZip", nfeDadosMsgZip, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRetAutorizacao
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Client for the authorization result query, under service name "NfeRetAutorizacao".
    /// </summary>
    public class NfeRetAutorizacao : SefazSoapClient
    {
        public NfeRetAutorizacao() : base(SefazNs.NFe + "NfeRetAutorizacao") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        /// <summary>
        /// Sends under "nfeRetAutorizacaoLote". The PR 3.10 client below calls the same service
        /// with "nfeRetAutorizacao" instead.
        /// </summary>
        public XmlNode nfeRetAutorizacaoLote(XmlNode dadosMsg) => Send("nfeRetAutorizacaoLote", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRecepcao
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Batch reception under service name "NfeRecepcao2", whose operation also carries the 2
    /// suffix.
    /// </summary>
    public class NfeRecepcao2 : SefazSoapClient
    {
        public NfeRecepcao2() : base(SefazNs.NFe + "NfeRecepcao2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeRecepcaoLote2(XmlNode dadosMsg) => Send("nfeRecepcaoLote2", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRetRecepcao
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Client for the batch result query, with service and operation names both ending in 2.
    /// </summary>
    public class NfeRetRecepcao2 : SefazSoapClient
    {
        public NfeRetRecepcao2() : base(SefazNs.NFe + "NfeRetRecepcao2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeRetRecepcao2(XmlNode dadosMsg) => Send("nfeRetRecepcao2", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeCancelamento
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Cancellation client under service name "NfeCancelamento2".
    /// </summary>
    public class NfeCancelamento2 : SefazSoapClient
    {
        public NfeCancelamento2() : base(SefazNs.NFe + "NfeCancelamento2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeCancelamentoNF2(XmlNode dadosMsg) => Send("nfeCancelamentoNF2", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeConsulta
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// National consult, under service name "NfeConsulta2" and operation "nfeConsultaNF2".
    /// </summary>
    public class NfeConsulta2 : SefazSoapClient
    {
        public NfeConsulta2() : base(SefazNs.NFe + "NfeConsulta2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeConsultaNF2(XmlNode dadosMsg) => Send("nfeConsultaNF2", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeInutilizacao
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Number-range client under service name "NfeInutilizacao2".
    /// </summary>
    public class NfeInutilizacao2 : SefazSoapClient
    {
        public NfeInutilizacao2() : base(SefazNs.NFe + "NfeInutilizacao2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeInutilizacaoNF2(XmlNode dadosMsg) => Send("nfeInutilizacaoNF2", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeConsultaCadastro
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Registry query under service name "CadConsultaCadastro2".
    /// </summary>
    public class CadConsultaCadastro2 : SefazSoapClient
    {
        public CadConsultaCadastro2() : base(SefazNs.NFe + "CadConsultaCadastro2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        /// <summary>
        /// The operation "consultaCadastro2" has no nfe prefix, unlike the other operations in this
        /// file.
        /// </summary>
        public XmlNode consultaCadastro2(XmlNode dadosMsg) => Send("consultaCadastro2", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeStatusServico
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Status client under service name "NfeStatusServico2".
    /// </summary>
    public class NfeStatusServico2 : SefazSoapClient
    {
        public NfeStatusServico2() : base(SefazNs.NFe + "NfeStatusServico2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeStatusServicoNF2(XmlNode dadosMsg) => Send("nfeStatusServicoNF2", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRecepcaoEvento
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// The class and service name are "RecepcaoEvento", while the operation is "nfeRecepcaoEvento".
    /// </summary>
    public class RecepcaoEvento : SefazSoapClient
    {
        public RecepcaoEvento() : base(SefazNs.NFe + "RecepcaoEvento") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeRecepcaoEvento(XmlNode dadosMsg) => Send("nfeRecepcaoEvento", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeDownload
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Client under service name "NfeDownloadNF", with an operation of the same name in lower camel
    /// case.
    /// </summary>
    public class NfeDownloadNF : SefazSoapClient
    {
        public NfeDownloadNF() : base(SefazNs.NFe + "NfeDownloadNF") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeDownloadNF(XmlNode dadosMsg) => Send("nfeDownloadNF", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeConsultaDest
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// The service name string is "NFeConsultaDest", with upper-case FE, while the class is
    /// NfeConsultaDest.
    /// </summary>
    public class NfeConsultaDest : SefazSoapClient
    {
        public NfeConsultaDest() : base(SefazNs.NFe + "NFeConsultaDest") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        /// <summary>
        /// Sends under "nfeConsultaNFDest" with the header held at call time.
        /// </summary>
        public XmlNode nfeConsultaNFDest(XmlNode dadosMsg) => Send("nfeConsultaNFDest", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRegistrarSaida
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Client under service name "RegistroSaida2". Its operation "registrarSaida" has no version
    /// suffix.
    /// </summary>
    public class RegistroSaida2 : SefazSoapClient
    {
        public RegistroSaida2() : base(SefazNs.NFe + "RegistroSaida2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode registrarSaida(XmlNode dadosMsg) => Send("registrarSaida", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeCancRegSaida
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Client under service name "CancRegSaida2", whose operation repeats the name in lower camel
    /// case.
    /// </summary>
    public class CancRegSaida2 : SefazSoapClient
    {
        public CancRegSaida2() : base(SefazNs.NFe + "CancRegSaida2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode cancRegSaida2(XmlNode dadosMsg) => Send("cancRegSaida2", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePRAutorizacaoHom310
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// The PR 3.10 client uses the same service name "NfeAutorizacao" as
    /// NFeAutorizacao.NfeAutorizacao, so both use the same namespace string. It offers no zip
    /// operation.
    /// </summary>
    public class NfeAutorizacao3 : SefazSoapClient
    {
        public NfeAutorizacao3() : base(SefazNs.NFe + "NfeAutorizacao") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeAutorizacaoLote(XmlNode dadosMsg) => Send("nfeAutorizacaoLote", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePRRetAutorizacaoHom310
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Same service name as the national client, but the operation here is "nfeRetAutorizacao",
    /// without the Lote suffix.
    /// </summary>
    public class NfeRetAutorizacao3 : SefazSoapClient
    {
        public NfeRetAutorizacao3() : base(SefazNs.NFe + "NfeRetAutorizacao") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeRetAutorizacao(XmlNode dadosMsg) => Send("nfeRetAutorizacao", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePRConsultaHom310
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// PR 3.10 uses service name "NfeConsulta3" and operation "nfeConsultaNF", with no version
    /// suffix on the operation.
    /// </summary>
    public class NfeConsulta3 : SefazSoapClient
    {
        public NfeConsulta3() : base(SefazNs.NFe + "NfeConsulta3") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeConsultaNF(XmlNode dadosMsg) => Send("nfeConsultaNF", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePRInutilizacaoHom310
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Service name "NfeInutilizacao3" with operation "nfeInutilizacaoNF".
    /// </summary>
    public class NfeInutilizacao3 : SefazSoapClient
    {
        public NfeInutilizacao3() : base(SefazNs.NFe + "NfeInutilizacao3") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeInutilizacaoNF(XmlNode dadosMsg) => Send("nfeInutilizacaoNF", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePRConsultaCadastroHom310
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Identical to NFeConsultaCadastro.CadConsultaCadastro2 in service and operation names. Only
    /// the namespace and the header type differ.
    /// </summary>
    public class CadConsultaCadastro2 : SefazSoapClient
    {
        public CadConsultaCadastro2() : base(SefazNs.NFe + "CadConsultaCadastro2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode consultaCadastro2(XmlNode dadosMsg) => Send("consultaCadastro2", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePRStatusServicoHom310
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Service name "NfeStatusServico3" with operation "nfeStatusServicoNF".
    /// </summary>
    public class NfeStatusServico3 : SefazSoapClient
    {
        public NfeStatusServico3() : base(SefazNs.NFe + "NfeStatusServico3") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeStatusServicoNF(XmlNode dadosMsg) => Send("nfeStatusServicoNF", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeBAConsulta310
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// BA 3.10 reuses the "NfeConsulta2" service name of the national client but calls
    /// "nfeConsultaNF" instead of "nfeConsultaNF2".
    /// </summary>
    public class NfeConsulta : SefazSoapClient
    {
        public NfeConsulta() : base(SefazNs.NFe + "NfeConsulta2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeConsultaNF(XmlNode dadosMsg) => Send("nfeConsultaNF", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeBAInutilizacao310
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Reuses the "NfeInutilizacao2" service name with the unsuffixed operation
    /// "nfeInutilizacaoNF".
    /// </summary>
    public class NfeInutilizacao : SefazSoapClient
    {
        public NfeInutilizacao() : base(SefazNs.NFe + "NfeInutilizacao2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeInutilizacaoNF(XmlNode dadosMsg) => Send("nfeInutilizacaoNF", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeBAStatusServico310
{
    public class nfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Reuses the "NfeStatusServico2" service name with the unsuffixed operation
    /// "nfeStatusServicoNF".
    /// </summary>
    public class NfeStatusServico : SefazSoapClient
    {
        public NfeStatusServico() : base(SefazNs.NFe + "NfeStatusServico2") { }

        public nfeCabecMsg nfeCabecMsgValue { get; set; }

        public XmlNode nfeStatusServicoNF(XmlNode dadosMsg) => Send("nfeStatusServicoNF", dadosMsg, nfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeDistribuicaoDFe
{
    /// <summary>
    /// Distribution client with no header property. It uses the two-argument Send, with no header
    /// value.
    /// </summary>
    public class NFeDistribuicaoDFe : SefazSoapClient
    {
        public NFeDistribuicaoDFe() : base(SefazNs.NFe + "NFeDistribuicaoDFe") { }

        public XmlNode nfeDistDFeInteresse(XmlNode dadosMsg) => Send("nfeDistDFeInteresse", dadosMsg);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.RecopiNFe
{
    /// <summary>
    /// Client under service name "RECOPIWS". Its single method works with strings rather than
    /// XmlNode.
    /// </summary>
    public class RECOPIWS : SefazSoapClient
    {
        public RECOPIWS() : base(SefazNs.NFe + "RECOPIWS") { }

        /// <summary>
        /// Sends the XML as escaped text, the way MDFeRecepcaoSinc sends its manifest, with the
        /// operation name repeated as the second argument. Only the reply's text comes back.
        /// </summary>
        public string SolicitarOperacaoLote(string xml)
        {
            // A null input becomes an empty string before escaping. Escape turns markup into
            // entities, so "<a/>" travels as the text "&lt;a/&gt;" rather than as child elements.
            var result = Send("SolicitarOperacaoLote", "SolicitarOperacaoLote", System.Security.SecurityElement.Escape(xml ?? string.Empty), null);
            // InnerText joins the text of every descendant, so any markup in the reply is dropped.
            // A null reply yields null instead of throwing.
            return result == null ? null : result.InnerText;
        }
    }
}
