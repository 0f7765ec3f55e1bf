// Web references to the CT-e 4.00 consult and event services (national, SP, MS, MG) and the
// synchronous MDF-e reception.
using System;
using System.Xml;
using JalvaTec.eForms.SEFAZ.WebReferences.Soap;

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaV4
{
    /// <summary>
    /// Completion data for the consult call. The internal constructor means only this assembly can
    /// create it, and it passes all four values unchanged to SefazCompletedEventArgs.
    /// </summary>
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// National consult client. It takes and returns a bare XmlNode, and its service namespace is
    /// SefazNs.CTe with "CTeConsultaV4" appended.
    /// </summary>
    public class CTeConsultaV4 : SefazSoapClient
    {
        /// <summary>
        /// The second base argument is the element name string "cteDadosMsg", which every CT-e
        /// client in these files passes.
        /// </summary>
        public CTeConsultaV4() : base(SefazNs.CTe + "CTeConsultaV4", "cteDadosMsg") { }

        /// <summary>
        /// Returns the node that Send gives back for "cteConsultaCT" without wrapping it, so
        /// callers work with plain XML.
        /// </summary>
        public XmlNode cteConsultaCT(XmlNode cteDadosMsg) => Send("cteConsultaCT", cteDadosMsg);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaSPV4
{
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Same namespace string, element name and operation as the national CTeConsultaV4. Only the
    /// .NET namespace tells the two types apart.
    /// </summary>
    public class CTeConsultaV4 : SefazSoapClient
    {
        public CTeConsultaV4() : base(SefazNs.CTe + "CTeConsultaV4", "cteDadosMsg") { }

        public XmlNode cteConsultaCT(XmlNode cteDadosMsg) => Send("cteConsultaCT", cteDadosMsg);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMSV4
{
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Message object for the MS client. Its Any member holds the request nodes going in and the
    /// reply going out.
    /// </summary>
    public class cteDadosMsg : SefazMsg { }

    public class CTeConsultaV4 : SefazSoapClient
    {
        public CTeConsultaV4() : base(SefazNs.CTe + "CTeConsultaV4", "cteDadosMsg") { }

        /// <summary>
        /// Sends only Any[0], so any further nodes are ignored, and it expects Any to hold at least
        /// one node. The reply node goes through Wrap and is stored as Any of a new cteDadosMsg, so
        /// callers read the answer from result.Any rather than from the return value itself.
        /// </summary>
        public cteDadosMsg cteConsultaCT(cteDadosMsg cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteConsultaCT", cteDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMGV4
{
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// MG declares its own cteDadosMsg. This type is distinct from the MS one even though both are
    /// empty SefazMsg subclasses, so a message built for one client cannot be passed to the other.
    /// </summary>
    public class cteDadosMsg : SefazMsg { }

    public class CTeConsultaV4 : SefazSoapClient
    {
        public CTeConsultaV4() : base(SefazNs.CTe + "CTeConsultaV4", "cteDadosMsg") { }

        /// <summary>
        /// Follows the same path as the MS client: take Any[0], send it, and wrap the reply into a
        /// new message.
        /// </summary>
        public cteDadosMsg cteConsultaCT(cteDadosMsg cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteConsultaCT", cteDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoV4
{
    public class cteRecepcaoEventoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteRecepcaoEventoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// National event reception client with the node-in, node-out signature.
    /// </summary>
    public class CTeRecepcaoEventoV4 : SefazSoapClient
    {
        public CTeRecepcaoEventoV4() : base(SefazNs.CTe + "CTeRecepcaoEventoV4", "cteDadosMsg") { }

        public XmlNode cteRecepcaoEvento(XmlNode cteDadosMsg) => Send("cteRecepcaoEvento", cteDadosMsg);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoSPV4
{
    public class cteRecepcaoEventoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteRecepcaoEventoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Identical to the national event client apart from its .NET namespace.
    /// </summary>
    public class CTeRecepcaoEventoV4 : SefazSoapClient
    {
        public CTeRecepcaoEventoV4() : base(SefazNs.CTe + "CTeRecepcaoEventoV4", "cteDadosMsg") { }

        public XmlNode cteRecepcaoEvento(XmlNode cteDadosMsg) => Send("cteRecepcaoEvento", cteDadosMsg);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMSV4
{
    public class cteRecepcaoEventoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteRecepcaoEventoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class cteDadosMsg : SefazMsg { }

    /// <summary>
    /// Unlike its siblings, this class name carries a Service suffix, so code that picks a client
    /// per state must name CTeRecepcaoEventoV4Service for MS.
    /// </summary>
    public class CTeRecepcaoEventoV4Service : SefazSoapClient
    {
        public CTeRecepcaoEventoV4Service() : base(SefazNs.CTe + "CTeRecepcaoEventoV4", "cteDadosMsg") { }

        /// <summary>
        /// Unwraps Any[0], sends it, and wraps the reply exactly as the MS consult client does.
        /// </summary>
        public cteDadosMsg cteRecepcaoEvento(cteDadosMsg cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteRecepcaoEvento", cteDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMGV4
{
    public class cteRecepcaoEventoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteRecepcaoEventoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class cteDadosMsg : SefazMsg { }

    public class CTeRecepcaoEventoV4 : SefazSoapClient
    {
        public CTeRecepcaoEventoV4() : base(SefazNs.CTe + "CTeRecepcaoEventoV4", "cteDadosMsg") { }

        /// <summary>
        /// Under its MG namespace it takes and returns cteDadosMsg objects instead of nodes, so
        /// callers handle the Any wrapping as they do for MS.
        /// </summary>
        public cteDadosMsg cteRecepcaoEvento(cteDadosMsg cteDadosMsg) => new cteDadosMsg { Any = Wrap(Send("cteRecepcaoEvento", cteDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.MDFeRecepcaoSinc
{
    public class mdfeRecepcaoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal mdfeRecepcaoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Synchronous MDF-e reception. The manifest travels as text content rather than as an XmlNode,
    /// under the MDF-e namespace and the "mdfeDadosMsg" element name.
    /// </summary>
    public class MDFeRecepcaoSinc : SefazSoapClient
    {
        public MDFeRecepcaoSinc() : base(SefazNs.MDFe + "MDFeRecepcaoSinc", "mdfeDadosMsg") { }

        /// <summary>Sends the manifest compressed (GZip) and in Base64 as the message text.</summary>
        public XmlNode mdfeRecepcao(string mdfeDadosMsg) => Send("mdfeRecepcao", "mdfeDadosMsg", System.Security.SecurityElement.Escape(mdfeDadosMsg ?? string.Empty), null);
    }
}
