// Web references to the NF-e 4.00 services of the default caller: the operations take and return
// the message objects holding the documents.
using System.Xml;
using JalvaTec.eForms.SEFAZ.WebReferences.Soap;

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeAutorizacao400
{
    /// <summary>
    /// Message object used as both the request and the reply type of the authorization calls.
    /// </summary>
    public class nfeResultMsg : SefazMsg { }

    public class NFeAutorizacao4 : NFeAutorizacao4Client
    {
        /// <summary>
        /// Calls the inherited node overload with Any[0], then wraps the reply into a new
        /// nfeResultMsg. A message whose Any holds no node cannot be sent this way.
        /// </summary>
        public nfeResultMsg nfeAutorizacaoLote(nfeResultMsg nfeDadosMsg) => new nfeResultMsg { Any = Wrap(nfeAutorizacaoLote(nfeDadosMsg.Any[0])) };

        /// <summary>
        /// Sends the compressed batch string through SendZip under "nfeAutorizacaoLoteZIP" with
        /// upper-case ZIP. The PE and pre-4.00 clients use "nfeAutorizacaoLoteZip", and XML names
        /// are case-sensitive, so the two spellings are different operations.
        /// </summary>
        public nfeResultMsg nfeAutorizacaoLoteZIP(string nfeDadosMsgZip) => new nfeResultMsg { Any = Wrap(SendZip("nfeAutorizacaoLoteZIP", nfeDadosMsgZip)) };
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRetAutorizacao400
{
    /// <summary>
    /// In this namespace the message type is named nfeDadosMsg, and it also serves as the reply
    /// type.
    /// </summary>
    public class nfeDadosMsg : SefazMsg { }

    public class NFeRetAutorizacao4 : NFeRetAutorizacao4Client
    {
        /// <summary>
        /// Unwraps Any[0] for the inherited node overload and wraps the reply into a new
        /// nfeDadosMsg.
        /// </summary>
        public nfeDadosMsg nfeRetAutorizacaoLote(nfeDadosMsg nfeDadosMsg) => new nfeDadosMsg { Any = Wrap(nfeRetAutorizacaoLote(nfeDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeConsulta400
{
    public class nfeResultMsg : SefazMsg { }

    public class NFeConsultaProtocolo4 : NFeConsultaProtocolo4Client
    {
        /// <summary>
        /// The same message-object overload as the authorization client, applied to the protocol
        /// consult.
        /// </summary>
        public nfeResultMsg nfeConsultaNF(nfeResultMsg nfeDadosMsg) => new nfeResultMsg { Any = Wrap(nfeConsultaNF(nfeDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeInutilizacao400
{
    public class nfeResultMsg : SefazMsg { }

    public class NFeInutilizacao4 : NFeInutilizacao4Client
    {
        /// <summary>
        /// Only the first node of Any is sent, and the reply always comes back inside a fresh
        /// nfeResultMsg.
        /// </summary>
        public nfeResultMsg nfeInutilizacaoNF(nfeResultMsg nfeDadosMsg) => new nfeResultMsg { Any = Wrap(nfeInutilizacaoNF(nfeDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeStatusServico400
{
    public class nfeResultMsg : SefazMsg { }

    public class NFeStatusServico4 : NFeStatusServico4Client
    {
        /// <summary>
        /// Status query through the same unwrap-and-wrap pattern.
        /// </summary>
        public nfeResultMsg nfeStatusServicoNF(nfeResultMsg nfeDadosMsg) => new nfeResultMsg { Any = Wrap(nfeStatusServicoNF(nfeDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRecepcaoEvento400
{
    public class nfeResultMsg : SefazMsg { }

    public class NFeRecepcaoEvento4 : NFeRecepcaoEvento4Client
    {
        /// <summary>
        /// Event reception through the same unwrap-and-wrap pattern.
        /// </summary>
        public nfeResultMsg nfeRecepcaoEvento(nfeResultMsg nfeDadosMsg) => new nfeResultMsg { Any = Wrap(nfeRecepcaoEvento(nfeDadosMsg.Any[0])) };
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeConsultaCadastro400
{
    /// <summary>
    /// Adds nothing, so the registry query keeps the node-based signature of
    /// CadConsultaCadastro4Client, with no message-object overload.
    /// </summary>
    public class CadConsultaCadastro4 : CadConsultaCadastro4Client { }
}
