// Web references to the NF-e 4.00 services of each state (AM, BA, CE, MT, PE, RS, SP, SVAN, AN):
// the same operations under each state's reference names.
using System.Xml;
using JalvaTec.eForms.SEFAZ.WebReferences.Soap;

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeAMAutorizacao400
{
    /// <summary>
    /// Each type in these namespaces is a subclass of a shared 4.00 client, so per state only the
    /// type and namespace names differ. AM uses Soap-suffixed class names.
    /// </summary>
    public class NfeAutorizacao4Soap : NFeAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeAMRetAutorizacao400
{
    public class NfeRetAutorizacao4Soap : NFeRetAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeAMConsulta400
{
    /// <summary>
    /// AM names its protocol consult NfeConsulta4Soap, while the base client is the same
    /// NFeConsultaProtocolo4Client used by the other states.
    /// </summary>
    public class NfeConsulta4Soap : NFeConsultaProtocolo4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeAMInutilizacao400
{
    public class NfeInutilizacao4Soap : NFeInutilizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeAMStatusServico400
{
    public class NfeStatusServico4Soap : NFeStatusServico4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeAMRecepcaoEvento400
{
    /// <summary>
    /// AM's event client is named RecepcaoEvento4Soap, without the Nfe prefix.
    /// </summary>
    public class RecepcaoEvento4Soap : NFeRecepcaoEvento4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeBAAutorizacao400
{
    /// <summary>
    /// Unlike NFeAutorizacao400.NFeAutorizacao4, this BA type adds no message-object overload, so
    /// its calls take and return nodes.
    /// </summary>
    public class NFeAutorizacao4 : NFeAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeBARetAutorizacao400
{
    public class NFeRetAutorizacao4 : NFeRetAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeBAConsulta400
{
    public class NFeConsultaProtocolo4 : NFeConsultaProtocolo4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeBAInutilizacao400
{
    public class NFeInutilizacao4 : NFeInutilizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeBAStatusServico400
{
    public class NFeStatusServico4 : NFeStatusServico4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeBAReBApcaoEvento400
{
    /// <summary>
    /// BA event reception derives from NFeRecepcaoEventoNF4Client rather than
    /// NFeRecepcaoEvento4Client, as do the CE and AN event types.
    /// </summary>
    public class NFeRecepcaoEvento4 : NFeRecepcaoEventoNF4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeBAConsultaCadastro400
{
    /// <summary>
    /// BA registry query with the unchanged base signature.
    /// </summary>
    public class CadConsultaCadastro4 : CadConsultaCadastro4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeCEAutorizacao400
{
    /// <summary>
    /// The CE authorization client is the one type in this file that adds a zip method taking a
    /// string.
    /// </summary>
    public class NFeAutorizacao4 : NFeAutorizacao4Client
    {
        /// <summary>
        /// Returns the raw reply node of SendZip under upper-case "nfeAutorizacaoLoteZIP", whereas
        /// the default client wraps the same reply in a message object.
        /// </summary>
        public XmlNode nfeAutorizacaoLoteZIP(string nfeDadosMsgZip) => SendZip("nfeAutorizacaoLoteZIP", nfeDadosMsgZip);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeCERetAutorizacao400
{
    public class NFeRetAutorizacao4 : NFeRetAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeCEConsulta400
{
    public class NFeConsultaProtocolo4 : NFeConsultaProtocolo4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeCEInutilizacao400
{
    public class NFeInutilizacao4 : NFeInutilizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeCEStatusServico400
{
    public class NFeStatusServico4 : NFeStatusServico4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeCERecepcaoEvento400
{
    /// <summary>
    /// CE event reception uses the NF4 base client, like BA.
    /// </summary>
    public class NFeRecepcaoEvento4 : NFeRecepcaoEventoNF4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NfeMTAutorizacao400
{
    /// <summary>
    /// MT namespaces and classes use the Nfe spelling with lower-case fe, except the event
    /// namespace NFeMTRecepcaoEvento400. References must match each spelling exactly.
    /// </summary>
    public class NfeAutorizacao4 : NFeAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NfeMTRetAutorizacao400
{
    public class NfeRetAutorizacao4 : NFeRetAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NfeMTInutilizacao400
{
    public class NfeInutilizacao4 : NFeInutilizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NfeMTStatusServico400
{
    public class NfeStatusServico4 : NFeStatusServico4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeMTRecepcaoEvento400
{
    /// <summary>
    /// MT's event class is named RecepcaoEvento4 and derives from NFeRecepcaoEvento4Client.
    /// </summary>
    public class RecepcaoEvento4 : NFeRecepcaoEvento4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NfeMTCadConsultaCadastro400
{
    /// <summary>
    /// MT registry query under the namespace NfeMTCadConsultaCadastro400.
    /// </summary>
    public class CadConsultaCadastro4 : CadConsultaCadastro4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePEAutorizacao400
{
    /// <summary>
    /// PE's authorization client adds a zip method that takes an XmlNode instead of a string.
    /// </summary>
    public class NFeAutorizacao4 : NFeAutorizacao4Client
    {
        /// <summary>
        /// Serializes the node with OuterXml, so the element's own tag is included: a node
        /// &lt;x&gt;y&lt;/x&gt; is sent as the string "&lt;x&gt;y&lt;/x&gt;". A null node sends
        /// null. The operation name here is spelled "nfeAutorizacaoLoteZip", with mixed-case Zip.
        /// </summary>
        public XmlNode nfeAutorizacaoLoteZip(XmlNode nfeDadosMsgZip) => SendZip("nfeAutorizacaoLoteZip", nfeDadosMsgZip == null ? null : nfeDadosMsgZip.OuterXml);
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePERetAutorizacao400
{
    public class NFeRetAutorizacao4 : NFeRetAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePEConsulta400
{
    public class NFeConsultaProtocolo4 : NFeConsultaProtocolo4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePEInutilizacao400
{
    public class NFeInutilizacao4 : NFeInutilizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePEStatusServico400
{
    public class NFeStatusServico4 : NFeStatusServico4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFePERecepcaoEvento400
{
    /// <summary>
    /// PE event reception uses NFeRecepcaoEvento4Client, not the NF4 variant used by BA and CE.
    /// </summary>
    public class NFeRecepcaoEvento4 : NFeRecepcaoEvento4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRSAutorizacao400
{
    /// <summary>
    /// RS mixes spellings: NfeAutorizacao4, NfeRetAutorizacao4 and NfeStatusServico4 sit beside
    /// NFeInutilizacao4.
    /// </summary>
    public class NfeAutorizacao4 : NFeAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRSRetAutorizacao400
{
    public class NfeRetAutorizacao4 : NFeRetAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRSConsulta400
{
    /// <summary>
    /// RS names its protocol consult NfeConsulta4, while its base client is the same
    /// NFeConsultaProtocolo4Client.
    /// </summary>
    public class NfeConsulta4 : NFeConsultaProtocolo4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRSInutilizacao400
{
    public class NFeInutilizacao4 : NFeInutilizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRSStatusServico400
{
    public class NfeStatusServico4 : NFeStatusServico4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeRSRecepcaoEvento400
{
    /// <summary>
    /// RS event class RecepcaoEvento4 on the NFeRecepcaoEvento4Client base.
    /// </summary>
    public class RecepcaoEvento4 : NFeRecepcaoEvento4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSPAutorizacao400
{
    /// <summary>
    /// SP uses the same class names as the default namespaces but inherits only the node-based
    /// methods.
    /// </summary>
    public class NFeAutorizacao4 : NFeAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSPRetAutorizacao400
{
    public class NFeRetAutorizacao4 : NFeRetAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSPConsulta400
{
    public class NFeConsultaProtocolo4 : NFeConsultaProtocolo4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSPInutilizacao400
{
    public class NFeInutilizacao4 : NFeInutilizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSPStatusServico400
{
    public class NFeStatusServico4 : NFeStatusServico4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSPRecepcaoEvento400
{
    public class NFeRecepcaoEvento4 : NFeRecepcaoEvento4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANAutorizacao400
{
    /// <summary>
    /// SVAN types mirror SP exactly apart from their namespaces.
    /// </summary>
    public class NFeAutorizacao4 : NFeAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANRetAutorizacao400
{
    public class NFeRetAutorizacao4 : NFeRetAutorizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANConsulta400
{
    public class NFeConsultaProtocolo4 : NFeConsultaProtocolo4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANInutilizacao400
{
    public class NFeInutilizacao4 : NFeInutilizacao4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANStatusServico400
{
    public class NFeStatusServico4 : NFeStatusServico4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANRecepcaoEvento400
{
    public class NFeRecepcaoEvento4 : NFeRecepcaoEvento4Client { }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.NFeANRecepcaoEvento400
{
    /// <summary>
    /// The only AN type in this file. It reuses the NF4 event base shared with BA and CE.
    /// </summary>
    public class NFeRecepcaoEvento4 : NFeRecepcaoEventoNF4Client { }
}
