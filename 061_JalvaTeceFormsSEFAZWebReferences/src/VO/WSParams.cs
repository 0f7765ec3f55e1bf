using System.Net;
using System.Security.Cryptography.X509Certificates;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;

namespace JalvaTec.eForms.SEFAZ.WebReferences.VO
{
    /// <summary>
    /// Parâmetros de uma chamada ao WebService do SEFAZ.
    /// </summary>
    public class WSParams
    {
        /// <summary>Tipo de WebService a chamar.</summary>
        public WSKindEnum WsKind { get; set; }

        /// <summary>Código IBGE da UF.</summary>
        public int Uf { get; set; }

        /// <summary>Ambiente (1 produção, 2 homologação).</summary>
        public int AmbientType { get; set; }

        /// <summary>Endereço do WebService.</summary>
        public string Url { get; set; }

        /// <summary>XML enviado.</summary>
        public string SendXml { get; set; }

        /// <summary>Versão dos dados do cabeçalho SOAP.</summary>
        public string Version { get; set; }

        /// <summary>Versão dos dados do cabeçalho SOAP de CT-e e MDF-e.</summary>
        public string ReceiptVersion { get; set; }

        /// <summary>Certificado do cliente.</summary>
        public X509Certificate2 Certificate { get; set; }

        /// <summary>Tempo limite da chamada em milissegundos.</summary>
        public int TimeOut { get; set; }

        public bool UseProxy { get; set; }

        public IWebProxy Proxy { get; set; }

        /// <summary>Configuração do proxy serializada.</summary>
        public string ProxyXml { get; set; }

        public bool UseSSL3 { get; set; }

        public bool UseSOAPHeader { get; set; }

        /// <summary>Envio compactado do lote.</summary>
        public bool CompactSend { get; set; }

        public bool IsContingency { get; set; }

        public bool UseSVRS { get; set; }
    }
}
