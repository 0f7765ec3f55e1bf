// Web references to the CT-e services.
using System;
using System.Xml;
using JalvaTec.eForms.SEFAZ.WebReferences.Soap;

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcao
{
    /// <summary>
    /// Header type for this service alone. Each namespace declares its own cteCabecMsg, so a header
    /// built for one client cannot be assigned to another client's property, even though all of
    /// them derive from SefazCabecMsg.
    /// </summary>
    public class cteCabecMsg : SefazCabecMsg { }

    public class cteRecepcaoLoteCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteRecepcaoLoteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Batch reception client. Unlike the 4.00 clients, it carries a header object that is handed
    /// to Send on every call.
    /// </summary>
    public class CteRecepcao : SefazSoapClient
    {
        public CteRecepcao() : base(SefazNs.CTe + "CteRecepcao", "cteDadosMsg") { }

        /// <summary>
        /// Read at the moment cteRecepcaoLote runs, so it must be set before the call. Whatever it
        /// holds then, null included, goes to Send.
        /// </summary>
        public cteCabecMsg cteCabecMsgValue { get; set; }

        /// <summary>
        /// Sends the node under "cteRecepcaoLote" together with the current header and returns
        /// Send's reply node as it is.
        /// </summary>
        public XmlNode cteRecepcaoLote(XmlNode dadosMsg) => Send("cteRecepcaoLote", dadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeRetRecepcao
{
    public class cteCabecMsg : SefazCabecMsg { }

    public class cteRetRecepcaoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteRetRecepcaoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Client for the batch result query. The header must be set before calling, as with
    /// CteRecepcao.
    /// </summary>
    public class CteRetRecepcao : SefazSoapClient
    {
        public CteRetRecepcao() : base(SefazNs.CTe + "CteRetRecepcao", "cteDadosMsg") { }

        public cteCabecMsg cteCabecMsgValue { get; set; }

        /// <summary>
        /// Passes the header held at call time, so changing cteCabecMsgValue between calls changes
        /// what the next call sends.
        /// </summary>
        public XmlNode cteRetRecepcao(XmlNode dadosMsg) => Send("cteRetRecepcao", dadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeInutilização
{
    /// <summary>
    /// The namespace name contains a non-ASCII letter, so references must spell CTeInutilização
    /// exactly, while the client class inside is spelled CteInutilizacao.
    /// </summary>
    public class cteCabecMsg : SefazCabecMsg { }

    public class cteInutilizacaoCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteInutilizacaoCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class CteInutilizacao : SefazSoapClient
    {
        public CteInutilizacao() : base(SefazNs.CTe + "CteInutilizacao", "cteDadosMsg") { }

        public cteCabecMsg cteCabecMsgValue { get; set; }

        /// <summary>
        /// Sends the node under "cteInutilizacaoCT" with the current header and returns the reply
        /// node unchanged.
        /// </summary>
        public XmlNode cteInutilizacaoCT(XmlNode dadosMsg) => Send("cteInutilizacaoCT", dadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta
{
    public class cteCabecMsg : SefazCabecMsg { }

    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Pre-4.00 consult client. Its service name is "CteConsulta", not the "CTeConsultaV4" used by
    /// the 4.00 consult clients.
    /// </summary>
    public class CteConsulta : SefazSoapClient
    {
        public CteConsulta() : base(SefazNs.CTe + "CteConsulta", "cteDadosMsg") { }

        public cteCabecMsg cteCabecMsgValue { get; set; }

        public XmlNode cteConsultaCT(XmlNode dadosMsg) => Send("cteConsultaCT", dadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeStatusServico
{
    public class cteCabecMsg : SefazCabecMsg { }

    public class cteStatusServicoCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteStatusServicoCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Service status client. The call pattern and header handling match the other CT-e clients in
    /// this file.
    /// </summary>
    public class CteStatusServico : SefazSoapClient
    {
        public CteStatusServico() : base(SefazNs.CTe + "CteStatusServico", "cteDadosMsg") { }

        public cteCabecMsg cteCabecMsgValue { get; set; }

        public XmlNode cteStatusServicoCT(XmlNode dadosMsg) => Send("cteStatusServicoCT", dadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEvento
{
    public class cteCabecMsg : SefazCabecMsg { }

    public class cteRecepcaoEventoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteRecepcaoEventoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Event reception client with a header, under service name "CteRecepcaoEvento".
    /// </summary>
    public class CteRecepcaoEvento : SefazSoapClient
    {
        public CteRecepcaoEvento() : base(SefazNs.CTe + "CteRecepcaoEvento", "cteDadosMsg") { }

        public cteCabecMsg cteCabecMsgValue { get; set; }

        public XmlNode cteRecepcaoEvento(XmlNode dadosMsg) => Send("cteRecepcaoEvento", dadosMsg, cteCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeDistribuicaoDFe
{
    public class cteDistDFeInteresseCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteDistDFeInteresseCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Distribution client under service name "CTeDistribuicaoDFe".
    /// </summary>
    public class CTeDistribuicaoDFe : SefazSoapClient
    {
        public CTeDistribuicaoDFe() : base(SefazNs.CTe + "CTeDistribuicaoDFe", "cteDadosMsg") { }

        /// <summary>
        /// Declared inside the client class, so its full name is CTeDistribuicaoDFe.cteCabecMsg,
        /// unlike the namespace-level header types of the other CT-e clients.
        /// </summary>
        public class cteCabecMsg : SefazCabecMsg { }

        public cteCabecMsg cteCabecMsgValue { get; set; }

        /// <summary>
        /// Sends the node under "cteDistDFeInteresse" with the header held at call time.
        /// </summary>
        public XmlNode cteDistDFeInteresse(XmlNode dadosMsg) => Send("cteDistDFeInteresse", dadosMsg, cteCabecMsgValue);
    }
}
