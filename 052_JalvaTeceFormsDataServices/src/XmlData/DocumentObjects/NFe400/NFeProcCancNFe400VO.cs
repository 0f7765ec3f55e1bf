using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    /// <summary>
    /// The root element name is fixed by this attribute, so a document is read only when its root
    /// is procCancNFe400; any other root name fails to deserialize into this type.
    /// </summary>
    [XmlRoot(ElementName = "procCancNFe400")]
    public class NFeProcCancNFe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Solicitação de cancelamento da Nfe
        /// </summary>
        [XmlElement(ElementName = "cancNFe")]
        public NFeCancNFe400VO cancNFe;

        /// <summary>
        /// Retorno da Receita Federal sobre o cancelamento
        /// </summary>
        [XmlElement(ElementName = "retCancNFe")]
        public NFeRetCancNFe400VO retCancNFe;

        /// <summary>
        /// Versão da previa da Nfe
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    /// <summary>
    /// versao is written as an attribute on cancNFe, and infCanc as a child element that is omitted
    /// when left null.
    /// </summary>
    public class NFeCancNFe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Dados do cancelamento da Nfe
        /// </summary>
        [XmlElement(ElementName = "infCanc")]
        public NFeInfCanc400VO infCanc;

        /// <summary>
        /// Versão da previa da Nfe
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    /// <summary>
    /// Id travels as an attribute of infCanc; every other field is a child element and starts as an
    /// empty string.
    /// </summary>
    public class NFeInfCanc400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Identificador unico gerado pela RF contendo: Mesma chave da NFE + o digito.
        /// </summary>
        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;

        /// <summary>
        /// Tipo de Ambiente da NFe (1-Produção / 2-Homologação).
        /// </summary>
        public string tpAmb = string.Empty;

        /// <summary>
        /// Determina o sevico a ser executado pela NFce
        /// </summary>
        public string xServ = string.Empty;

        /// <summary>
        /// Chave de acesso da NFe que deseja cancelar
        /// </summary>
        public string chNFe = string.Empty;

        /// <summary>
        /// Protocolo de autorização da nfe que esta sendo cancelada.
        /// </summary>
        public string nProt = string.Empty;

        /// <summary>
        /// Justificativa para o cancelamento da NFE
        /// </summary>
        public string xJust = string.Empty;
    }

    /// <summary>
    /// This shares the element name infCanc with the request side but maps it to a different type,
    /// NFeInfRetCanc400VO, so the two must not be swapped.
    /// </summary>
    public class NFeRetCancNFe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Dados do cancelamento e pedido da Nfe
        /// </summary>
        [XmlElement(ElementName = "infCanc")]
        public NFeInfRetCanc400VO infCanc;

        /// <summary>
        /// Versão do retorno do cancelamento da nfe
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    /// <summary>
    /// Every field defaults to an empty string, so an unfilled return still serializes all of its
    /// elements, with no content.
    /// </summary>
    public class NFeInfRetCanc400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Identificador unico da Nfe gerado pela RF contendo: Mesma chave da NFE + o digito.
        /// </summary>
        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;
        
        /// <summary>
        /// Tipo de Ambiente da NFe (1-Produção / 2-Homologação).
        /// </summary>
        public string tpAmb = string.Empty;
        
        /// <summary>
        /// Versão do aplicativo contendo o nome da aplicação e versão da aplicação de quem gerou a NFe.
        /// </summary>
        public string verAplic = string.Empty;
        
        /// <summary>
        /// Código de status do processamento da Nfe
        /// </summary>
        public string cStat = string.Empty;
        
        /// <summary>
        /// Motivo do retorno do processamento da Nfe
        /// </summary>
        public string xMotivo = string.Empty;
        
        /// <summary>
        /// Código do estado origem onde esta sendo gerada a Nfe
        /// </summary>
        public string cUF = string.Empty;

        /// <summary>
        /// Chave de acesso gerada pela RF.
        /// </summary>
        public string chNFe = string.Empty;

        /// <summary>
        /// Data e Hora do recebimento da Nfe pela receita
        /// </summary>
        public string dhRecbto = string.Empty;
        
        /// <summary>
        /// Protocolo de autorização da Nfe
        /// </summary>
        public string nProt = string.Empty;
    }
}
