using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    /// <summary>
    /// Deserialization expects nfeProc400 as the root element name; a root with any other name is
    /// rejected.
    /// </summary>
    [XmlRoot(ElementName = "nfeProc400")]
    public class NFeProcNFe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Estrutura da Nfe a ser gerada.
        /// </summary>
        [XmlElement(ElementName = "NFe")]
        public NFeNFe400VO NFe;

        /// <summary>
        /// Autorização de uso da Nfe.
        /// </summary>
        [XmlElement(ElementName = "protNFe")]
        public NFeProtNFe400VO protNFe;

        /// <summary>
        /// Versão da previa da Nfe
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    /// <summary>
    /// The infNFe field is null unless it is assigned, and a null field is omitted when the object
    /// is serialized.
    /// </summary>
    public class NFeNFe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Estrutura da Nfe a ser gerada.
        /// </summary>
        [XmlElement(ElementName = "infNFe")]
        public NFeInfNFe400VO infNFe;
    }

    /// <summary>
    /// versao is written as an attribute of protNFe, and infProt as a child element.
    /// </summary>
    public class NFeProtNFe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Dados da criação do nfe passados pela receita.
        /// </summary>
        [XmlElement(ElementName = "infProt")]
        public NFeInfProt400VO infProt;

        /// <summary>
        /// Versão da Nfe
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    /// <summary>
    /// Id is an attribute of infProt; the other fields are child elements that are written out even
    /// when they are empty.
    /// </summary>
    public class NFeInfProt400VO : XmlDataBaseClass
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

        /// <summary>
        /// Hash verificando a autorização da Rf
        /// </summary>
        public string digVal = string.Empty;

        /// <summary>
        /// Codigo de status depois do processamento.
        /// </summary>
        public string cStat = string.Empty;

        /// <summary>
        /// Motivo do status do retorno da Sefaz.
        /// </summary>
        public string xMotivo = string.Empty;
    }
}
