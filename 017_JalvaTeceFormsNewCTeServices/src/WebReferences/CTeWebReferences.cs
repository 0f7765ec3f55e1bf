// Web references of the CT-e services (CT-e 3.00 and 4.00, national and SP/MS/MG forms) and of the
// AD-e services, as the CT-e engine calls them, over the SEFAZ SOAP client of 061.
using System;
using System.Xml;
using JalvaTec.eForms.SEFAZ.WebReferences.Soap;

namespace JalvaTec.eForms.New.CTeServices.RecepcaoCTe
{
    /// <summary>
    /// Each 3.00 namespace declares its own cteCabecMsg over the shared SefazCabecMsg, so a header
    /// built for one service's client is a different type from another's even though the bodies are
    /// the same.
    /// </summary>
    public class cteCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Batch reception client of CT-e 3.00: the message goes out as an XmlNode, together with
    /// whatever header cteCabecMsgValue holds at call time.
    /// </summary>
    public class CteRecepcao : SefazSoapClient
    {
        /// <summary>
        /// Hands the base client the CT-e namespace joined with the service name, and the name of
        /// the element the message travels in; every CT-e client below follows this pattern.
        /// </summary>
        public CteRecepcao() : base(SefazNs.CTe + "CteRecepcao", "cteDadosMsg") { }

        /// <summary>
        /// Read on each call and not captured anywhere else, so it must be set before calling; if
        /// it is never set, Send receives null for the header.
        /// </summary>
        public cteCabecMsg cteCabecMsgValue { get; set; }

        /// <summary>
        /// The operation name given to Send matches the method name, and the reply node comes back
        /// as Send yields it, unchanged.
        /// </summary>
        public XmlNode cteRecepcaoLote(XmlNode cteDadosMsg) => Send("cteRecepcaoLote", cteDadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.New.CTeServices.RetRecepcaoCTe
{
    public class cteCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Same pattern as CteRecepcao: node in, header taken from cteCabecMsgValue, node out, with
    /// operation cteRetRecepcao.
    /// </summary>
    public class CteRetRecepcao : SefazSoapClient
    {
        public CteRetRecepcao() : base(SefazNs.CTe + "CteRetRecepcao", "cteDadosMsg") { }

        public cteCabecMsg cteCabecMsgValue { get; set; }

        public XmlNode cteRetRecepcao(XmlNode cteDadosMsg) => Send("cteRetRecepcao", cteDadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.New.CTeServices.InutilizacaoCTe
{
    public class cteCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Nullify client of 3.00 with operation cteInutilizacaoCT; the same header rule applies, so an
    /// unset cteCabecMsgValue sends null.
    /// </summary>
    public class CteInutilizacao : SefazSoapClient
    {
        public CteInutilizacao() : base(SefazNs.CTe + "CteInutilizacao", "cteDadosMsg") { }

        public cteCabecMsg cteCabecMsgValue { get; set; }

        public XmlNode cteInutilizacaoCT(XmlNode cteDadosMsg) => Send("cteInutilizacaoCT", cteDadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.New.CTeServices.ConsultaCTe
{
    public class cteCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Consult client of 3.00 with operation cteConsultaCT, same header rule as the other 3.00
    /// clients.
    /// </summary>
    public class CteConsulta : SefazSoapClient
    {
        public CteConsulta() : base(SefazNs.CTe + "CteConsulta", "cteDadosMsg") { }

        public cteCabecMsg cteCabecMsgValue { get; set; }

        public XmlNode cteConsultaCT(XmlNode cteDadosMsg) => Send("cteConsultaCT", cteDadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.New.CTeServices.StatusCTe
{
    public class cteCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Status client of 3.00 with operation cteStatusServicoCT, same header rule.
    /// </summary>
    public class CteStatusServico : SefazSoapClient
    {
        public CteStatusServico() : base(SefazNs.CTe + "CteStatusServico", "cteDadosMsg") { }

        public cteCabecMsg cteCabecMsgValue { get; set; }

        public XmlNode cteStatusServicoCT(XmlNode cteDadosMsg) => Send("cteStatusServicoCT", cteDadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.New.CTeServices.RecepcaoEventoCTe
{
    public class cteCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Event reception client of 3.00 with operation cteRecepcaoEvento, same header rule.
    /// </summary>
    public class CteRecepcaoEvento : SefazSoapClient
    {
        public CteRecepcaoEvento() : base(SefazNs.CTe + "CteRecepcaoEvento", "cteDadosMsg") { }

        public cteCabecMsg cteCabecMsgValue { get; set; }

        public XmlNode cteRecepcaoEvento(XmlNode cteDadosMsg) => Send("cteRecepcaoEvento", cteDadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeRecepcaoSinc
{
    /// <summary>
    /// The synchronous reception takes the message as a string, not a node, names its element for
    /// Send explicitly, and passes null in place of a header.
    /// </summary>
    public class CteRecepcaoSinc : SefazSoapClient
    {
        public CteRecepcaoSinc() : base(SefazNs.CTe + "CteRecepcaoSinc", "cteDadosMsg") { }

        public XmlNode cteRecepcaoSinc(string cteDadosMsg) => Send("cteRecepcaoSinc", "cteDadosMsg", cteDadosMsg, null);
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeRecepcaoSincV4
{
    /// <summary>
    /// 4.00 synchronous reception; the class name CTeRecepcaoSincV4 repeats in the SP and MG
    /// namespaces, so only the namespace tells the variants apart where they are used.
    /// </summary>
    public class CTeRecepcaoSincV4 : SefazSoapClient
    {
        public CTeRecepcaoSincV4() : base(SefazNs.CTe + "CTeRecepcaoSincV4", "cteDadosMsg") { }

        public XmlNode cteRecepcao(string cteDadosMsg) => Send("cteRecepcao", "cteDadosMsg", cteDadosMsg, null);
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeRecepcaoSincSPV4
{
    /// <summary>
    /// Same body as the national 4.00 client; only the namespace differs.
    /// </summary>
    public class CTeRecepcaoSincV4 : SefazSoapClient
    {
        public CTeRecepcaoSincV4() : base(SefazNs.CTe + "CTeRecepcaoSincV4", "cteDadosMsg") { }

        public XmlNode cteRecepcao(string cteDadosMsg) => Send("cteRecepcao", "cteDadosMsg", cteDadosMsg, null);
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeRecepcaoSincMSV4
{
    /// <summary>
    /// Message type of the MS form: the client hands back the reply wrapped in this type's Any
    /// rather than as a bare node.
    /// </summary>
    public class cteDadosMsg : SefazMsg { }

    /// <summary>
    /// Named CTeRecepcaoSincV4Service here, unlike the other forms, but it targets the same
    /// CTeRecepcaoSincV4 service name.
    /// </summary>
    public class CTeRecepcaoSincV4Service : SefazSoapClient
    {
        public CTeRecepcaoSincV4Service() : base(SefazNs.CTe + "CTeRecepcaoSincV4", "cteDadosMsg") { }

        /// <summary>
        /// Sends the string as the national client does, then puts the Wrap of the reply into a new
        /// cteDadosMsg; if Send yields null, what Any gets is up to Wrap.
        /// </summary>
        public cteDadosMsg cteRecepcao(string cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteRecepcao", "cteDadosMsg", cteDadosMsg, null)) };
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeRecepcaoSincMGV4
{
    public class cteDadosMsg : SefazMsg { }

    /// <summary>
    /// MG form: the same body as the MS client under the national class name.
    /// </summary>
    public class CTeRecepcaoSincV4 : SefazSoapClient
    {
        public CTeRecepcaoSincV4() : base(SefazNs.CTe + "CTeRecepcaoSincV4", "cteDadosMsg") { }

        public cteDadosMsg cteRecepcao(string cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteRecepcao", "cteDadosMsg", cteDadosMsg, null)) };
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeRecepcaoSimpV4
{
    /// <summary>
    /// Same string-in, node-out pattern as the synchronous clients, with operation cteRecepcaoSimp
    /// and no header.
    /// </summary>
    public class CTeRecepcaoSimpV4 : SefazSoapClient
    {
        public CTeRecepcaoSimpV4() : base(SefazNs.CTe + "CTeRecepcaoSimpV4", "cteDadosMsg") { }

        public XmlNode cteRecepcaoSimp(string cteDadosMsg) => Send("cteRecepcaoSimp", "cteDadosMsg", cteDadosMsg, null);
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeStatusServicoV4
{
    /// <summary>
    /// The 4.00 status, consult and event clients call the two-argument Send: they have no header
    /// property, only the message node.
    /// </summary>
    public class CTeStatusServicoV4 : SefazSoapClient
    {
        public CTeStatusServicoV4() : base(SefazNs.CTe + "CTeStatusServicoV4", "cteDadosMsg") { }

        public XmlNode cteStatusServicoCT(XmlNode cteDadosMsg) => Send("cteStatusServicoCT", cteDadosMsg);
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeStatusServicoSPV4
{
    /// <summary>
    /// SP copy of the national 4.00 status client.
    /// </summary>
    public class CTeStatusServicoV4 : SefazSoapClient
    {
        public CTeStatusServicoV4() : base(SefazNs.CTe + "CTeStatusServicoV4", "cteDadosMsg") { }

        public XmlNode cteStatusServicoCT(XmlNode cteDadosMsg) => Send("cteStatusServicoCT", cteDadosMsg);
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeStatusServicoMSV41
{
    public class cteDadosMsg : SefazMsg { }

    public class CTeStatusServicoV4 : SefazSoapClient
    {
        public CTeStatusServicoV4() : base(SefazNs.CTe + "CTeStatusServicoV4", "cteDadosMsg") { }

        /// <summary>
        /// Only Any[0] is sent, so the request must carry at least one node: an empty Any throws
        /// IndexOutOfRangeException and any further nodes are dropped. The reply is wrapped back
        /// into the MS message type.
        /// </summary>
        public cteDadosMsg cteStatusServicoCT(cteDadosMsg cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteStatusServicoCT", cteDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeStatusServicoMGV4
{
    public class cteDadosMsg : SefazMsg { }

    public class CTeStatusServicoV4 : SefazSoapClient
    {
        public CTeStatusServicoV4() : base(SefazNs.CTe + "CTeStatusServicoV4", "cteDadosMsg") { }

        /// <summary>
        /// Same as the MS status client, including the Any[0] rule.
        /// </summary>
        public cteDadosMsg cteStatusServicoCT(cteDadosMsg cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteStatusServicoCT", cteDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeConsultaV4
{
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        /// <summary>
        /// The internal constructor only forwards the asynchronous call's results, error, cancel
        /// flag and user state to the base; each 4.00 consult namespace repeats it under the same
        /// name.
        /// </summary>
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class CTeConsultaV4 : SefazSoapClient
    {
        public CTeConsultaV4() : base(SefazNs.CTe + "CTeConsultaV4", "cteDadosMsg") { }

        /// <summary>
        /// Node in, node out, operation cteConsultaCT, no header.
        /// </summary>
        public XmlNode cteConsultaCT(XmlNode cteDadosMsg) => Send("cteConsultaCT", cteDadosMsg);
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeConsultaSPV4
{
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class CTeConsultaV4 : SefazSoapClient
    {
        public CTeConsultaV4() : base(SefazNs.CTe + "CTeConsultaV4", "cteDadosMsg") { }

        /// <summary>
        /// SP copy of the national 4.00 consult client.
        /// </summary>
        public XmlNode cteConsultaCT(XmlNode cteDadosMsg) => Send("cteConsultaCT", cteDadosMsg);
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeConsultaMSV4
{
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class cteDadosMsg : SefazMsg { }

    public class CTeConsultaV4 : SefazSoapClient
    {
        public CTeConsultaV4() : base(SefazNs.CTe + "CTeConsultaV4", "cteDadosMsg") { }

        /// <summary>
        /// MS consult: the same Any[0] rule as MS status, and the reply is wrapped into a new
        /// cteDadosMsg.
        /// </summary>
        public cteDadosMsg cteConsultaCT(cteDadosMsg cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteConsultaCT", cteDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeConsultaMGV4
{
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class cteDadosMsg : SefazMsg { }

    public class CTeConsultaV4 : SefazSoapClient
    {
        public CTeConsultaV4() : base(SefazNs.CTe + "CTeConsultaV4", "cteDadosMsg") { }

        /// <summary>
        /// MG consult, identical to the MS one.
        /// </summary>
        public cteDadosMsg cteConsultaCT(cteDadosMsg cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteConsultaCT", cteDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeRecepcaoEventoV4
{
    public class CTeRecepcaoEventoV4 : SefazSoapClient
    {
        public CTeRecepcaoEventoV4() : base(SefazNs.CTe + "CTeRecepcaoEventoV4", "cteDadosMsg") { }

        /// <summary>
        /// 4.00 event reception: node in, node out, no header.
        /// </summary>
        public XmlNode cteRecepcaoEvento(XmlNode cteDadosMsg) => Send("cteRecepcaoEvento", cteDadosMsg);
    }
}

namespace JalvaTec.eForms.New.CTeServices.CteRecepcaoEventoSPV4
{
    public class CTeRecepcaoEventoV4 : SefazSoapClient
    {
        public CTeRecepcaoEventoV4() : base(SefazNs.CTe + "CTeRecepcaoEventoV4", "cteDadosMsg") { }

        /// <summary>
        /// SP copy of the national 4.00 event client.
        /// </summary>
        public XmlNode cteRecepcaoEvento(XmlNode cteDadosMsg) => Send("cteRecepcaoEvento", cteDadosMsg);
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeRecepcaoEventoMSV4
{
    public class cteDadosMsg : SefazMsg { }

    public class CTeRecepcaoEventoV4Service : SefazSoapClient
    {
        public CTeRecepcaoEventoV4Service() : base(SefazNs.CTe + "CTeRecepcaoEventoV4", "cteDadosMsg") { }

        /// <summary>
        /// MS event client, named with a Service suffix like the MS reception; only Any[0] is sent
        /// and the reply is wrapped.
        /// </summary>
        public cteDadosMsg cteRecepcaoEvento(cteDadosMsg cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteRecepcaoEvento", cteDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.New.CTeServices.CTeRecepcaoEventoMGV4
{
    public class cteDadosMsg : SefazMsg { }

    public class CTeRecepcaoEventoV4 : SefazSoapClient
    {
        public CTeRecepcaoEventoV4() : base(SefazNs.CTe + "CTeRecepcaoEventoV4", "cteDadosMsg") { }

        /// <summary>
        /// MG event client, identical to the MS one apart from its class name.
        /// </summary>
        public cteDadosMsg cteRecepcaoEvento(cteDadosMsg cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteRecepcaoEvento", cteDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.New.CTeServices.StatusADe
{
    /// <summary>AD-e client: each operation posts its parameters as elements and answers the result text.</summary>
    public abstract class ADeSoapClient : SefazSoapClient
    {
        /// <summary>
        /// Unlike the CT-e clients, no message element name is given here; Call passes the
        /// operation name to Send in that place.
        /// </summary>
        protected ADeSoapClient(string service) : base(SefazNs.CTe + service) { }

        /// <summary>
        /// nameValues alternates element name and value: ("cnpj", "123", "token", "a&amp;b") gives
        /// &lt;cnpj&gt;123&lt;/cnpj&gt;&lt;token&gt;a&amp;amp;b&lt;/token&gt;.
        /// </summary>
        protected string Call(string operation, params string[] nameValues)
        {
            var content = new System.Text.StringBuilder();
            // The bound i + 1 < Length drops a trailing name that has no value. Names are written
            // as given; only values are escaped, and a null value yields an empty element.
            for (var i = 0; i + 1 < nameValues.Length; i += 2)
                content.Append('<').Append(nameValues[i]).Append('>').Append(System.Security.SecurityElement.Escape(nameValues[i + 1] ?? string.Empty))
                    .Append("</").Append(nameValues[i]).Append('>');
            // The operation name fills both the operation and the element slot of Send, and no
            // header is passed.
            var result = Send(operation, operation, content.ToString(), null);
            // Only the reply's text content is returned, so any markup inside it is flattened into
            // text; a null reply returns null.
            return result == null ? null : result.InnerText;
        }
    }

    public class StatusServico : ADeSoapClient
    {
        public StatusServico() : base("StatusServico") { }

        /// <summary>
        /// Elements are written in argument order, here cnpj before token; the other AD-e calls put
        /// token first.
        /// </summary>
        public string wsADeStatus(string cnpj, string token) => Call("wsADeStatus", "cnpj", cnpj, "token", token);
    }
}

namespace JalvaTec.eForms.New.CTeServices.EnvioADe
{
    public class EnviADe : StatusADe.ADeSoapClient
    {
        public EnviADe() : base("EnviADe") { }

        /// <summary>
        /// Four pairs, sent in the order token, cnpj, xml, versao; the XML document is escaped and
        /// carried as text inside its element.
        /// </summary>
        public string wsADeEnviCTe(string token, string cnpj, string xml, string versao) => Call("wsADeEnviCTe", "token", token, "cnpj", cnpj, "xml", xml, "versao", versao);
    }
}

namespace JalvaTec.eForms.New.CTeServices.ConsultaADe
{
    public class ConsultaProc : StatusADe.ADeSoapClient
    {
        public ConsultaProc() : base("ConsultaProc") { }

        /// <summary>
        /// Same three pairs as wsADeRetCTe; only the service and operation names differ.
        /// </summary>
        public string wsADeConsCTe(string token, string numRegistro, string xml) => Call("wsADeConsCTe", "token", token, "numRegistro", numRegistro, "xml", xml);
    }
}

namespace JalvaTec.eForms.New.CTeServices.RetornoADe
{
    public class RetADe : StatusADe.ADeSoapClient
    {
        public RetADe() : base("RetADe") { }

        /// <summary>
        /// Returns the reply's text as Call extracts it, or null when Send yields nothing.
        /// </summary>
        public string wsADeRetCTe(string token, string numRegistro, string xml) => Call("wsADeRetCTe", "token", token, "numRegistro", numRegistro, "xml", xml);
    }
}
