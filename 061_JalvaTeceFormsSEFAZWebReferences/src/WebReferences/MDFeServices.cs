// Web references to the MDF-e services.
using System;
using System.Xml;
using JalvaTec.eForms.SEFAZ.WebReferences.Soap;

namespace JalvaTec.eForms.SEFAZ.WebReferences.MDFeRecepcao
{
    /// <summary>
    /// Header type local to this namespace. Like the CT-e headers, it cannot be assigned to another
    /// MDF-e client's property.
    /// </summary>
    public class mdfeCabecMsg : SefazCabecMsg { }

    public class mdfeRecepcaoLoteCompletedEventArgs : SefazCompletedEventArgs
    {
        internal mdfeRecepcaoLoteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Batch reception for MDF-e. It uses the SefazNs.MDFe namespace and the "mdfeDadosMsg" element
    /// name, and takes its header from mdfeCabecMsgValue.
    /// </summary>
    public class MDFeRecepcao : SefazSoapClient
    {
        public MDFeRecepcao() : base(SefazNs.MDFe + "MDFeRecepcao", "mdfeDadosMsg") { }

        /// <summary>
        /// Read when mdfeRecepcaoLote runs, so it must be set first. A null value is passed on to
        /// Send as it is.
        /// </summary>
        public mdfeCabecMsg mdfeCabecMsgValue { get; set; }

        /// <summary>
        /// Returns the reply node of "mdfeRecepcaoLote" without wrapping it.
        /// </summary>
        public XmlNode mdfeRecepcaoLote(XmlNode dadosMsg) => Send("mdfeRecepcaoLote", dadosMsg, mdfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.MDFeRetRecepcao
{
    public class mdfeCabecMsg : SefazCabecMsg { }

    public class mdfeRetRecepcaoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal mdfeRetRecepcaoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Client for the batch result query, with the same header rule as MDFeRecepcao.
    /// </summary>
    public class MDFeRetRecepcao : SefazSoapClient
    {
        public MDFeRetRecepcao() : base(SefazNs.MDFe + "MDFeRetRecepcao", "mdfeDadosMsg") { }

        public mdfeCabecMsg mdfeCabecMsgValue { get; set; }

        /// <summary>
        /// Sends under "mdfeRetRecepcao", the same string as the method name, with the current
        /// header.
        /// </summary>
        public XmlNode mdfeRetRecepcao(XmlNode dadosMsg) => Send("mdfeRetRecepcao", dadosMsg, mdfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.MDFeConsulta
{
    public class mdfeCabecMsg : SefazCabecMsg { }

    public class mdfeConsultaMDFCompletedEventArgs : SefazCompletedEventArgs
    {
        internal mdfeConsultaMDFCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Manifest consult client under service name "MDFeConsulta".
    /// </summary>
    public class MDFeConsulta : SefazSoapClient
    {
        public MDFeConsulta() : base(SefazNs.MDFe + "MDFeConsulta", "mdfeDadosMsg") { }

        public mdfeCabecMsg mdfeCabecMsgValue { get; set; }

        /// <summary>
        /// The operation name "mdfeConsultaMDF" ends in MDF, not MDFe, and must match exactly
        /// because XML names are case- and spelling-sensitive.
        /// </summary>
        public XmlNode mdfeConsultaMDF(XmlNode dadosMsg) => Send("mdfeConsultaMDF", dadosMsg, mdfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.MDFeStatusServico
{
    public class mdfeCabecMsg : SefazCabecMsg { }

    /// <summary>
    /// Service status client. The constructor, header property and call follow the pattern of the
    /// other MDF-e clients.
    /// </summary>
    public class MDFeStatusServico : SefazSoapClient
    {
        public MDFeStatusServico() : base(SefazNs.MDFe + "MDFeStatusServico", "mdfeDadosMsg") { }

        public mdfeCabecMsg mdfeCabecMsgValue { get; set; }

        /// <summary>
        /// Sends under "mdfeStatusServicoMDF" with the header held at call time.
        /// </summary>
        public XmlNode mdfeStatusServicoMDF(XmlNode dadosMsg) => Send("mdfeStatusServicoMDF", dadosMsg, mdfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.MDFeRecepcaoEvento
{
    public class mdfeCabecMsg : SefazCabecMsg { }

    public class mdfeRecepcaoEventoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal mdfeRecepcaoEventoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Event reception client for MDF-e under service name "MDFeRecepcaoEvento".
    /// </summary>
    public class MDFeRecepcaoEvento : SefazSoapClient
    {
        public MDFeRecepcaoEvento() : base(SefazNs.MDFe + "MDFeRecepcaoEvento", "mdfeDadosMsg") { }

        public mdfeCabecMsg mdfeCabecMsgValue { get; set; }

        /// <summary>
        /// Returns the reply node of "mdfeRecepcaoEvento" as it is.
        /// </summary>
        public XmlNode mdfeRecepcaoEvento(XmlNode dadosMsg) => Send("mdfeRecepcaoEvento", dadosMsg, mdfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.MDFeDistribuicaoDFe
{
    public class mdfeCabecMsg : SefazCabecMsg { }

    public class mdfeDistDFeInteresseCompletedEventArgs : SefazCompletedEventArgs
    {
        internal mdfeDistDFeInteresseCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Distribution client for MDF-e. Unlike its CT-e counterpart, it declares its header type at
    /// namespace level.
    /// </summary>
    public class MDFeDistribuicaoDFe : SefazSoapClient
    {
        public MDFeDistribuicaoDFe() : base(SefazNs.MDFe + "MDFeDistribuicaoDFe", "mdfeDadosMsg") { }

        public mdfeCabecMsg mdfeCabecMsgValue { get; set; }

        /// <summary>
        /// Sends under "mdfeDistDFeInteresse" with the current header.
        /// </summary>
        public XmlNode mdfeDistDFeInteresse(XmlNode dadosMsg) => Send("mdfeDistDFeInteresse", dadosMsg, mdfeCabecMsgValue);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.MDFeConsNaoEnc
{
    public class mdfeCabecMsg : SefazCabecMsg { }

    public class mdfeConsNaoEncCompletedEventArgs : SefazCompletedEventArgs
    {
        internal mdfeConsNaoEncCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Client under service name "MDFeConsNaoEnc", whose single operation has the same name.
    /// </summary>
    public class MDFeConsNaoEnc : SefazSoapClient
    {
        public MDFeConsNaoEnc() : base(SefazNs.MDFe + "MDFeConsNaoEnc", "mdfeDadosMsg") { }

        public mdfeCabecMsg mdfeCabecMsgValue { get; set; }

        /// <summary>
        /// Passes the node and the header held at call time, and returns Send's reply node.
        /// </summary>
        public XmlNode mdfeConsNaoEnc(XmlNode dadosMsg) => Send("mdfeConsNaoEnc", dadosMsg, mdfeCabecMsgValue);
    }
}
