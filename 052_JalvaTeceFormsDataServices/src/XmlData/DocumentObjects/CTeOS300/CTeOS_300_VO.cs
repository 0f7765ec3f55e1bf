using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300
{
    /// <summary>
    /// Root element name of the 3.00 document. versao is written as its attribute.
    /// </summary>
    [XmlRoot("CTeOS")]
    public class CTeOS_300_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Group and supplement, written in this order.
        /// </summary>
        public CTeOS_300_infCTe_VO infCte;
        /// <summary>
        /// QR code supplement, omitted when null.
        /// </summary>
        public CTeOS_300_InfCTeSupl_VO infCTeSupl;

        /// <summary>
        /// Root attribute, written as an empty string when unset.
        /// </summary>
        [XmlAttribute("versao")]
        public string versao = string.Empty;

        #endregion
    }

    /// <summary>
    /// Carries only the QR code text.
    /// </summary>
    public class CTeOS_300_InfCTeSupl_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Texto com o QR Code impresso no DACTE
        /// </summary>
        [XmlElement(ElementName = "qrCodCTe")]
        public string qrCodCTe = string.Empty;

        #endregion
    }

    /// <summary>
    /// Children are written in this order and null groups are left out, so declaration order here
    /// is the element order inside infCte.
    /// </summary>
    public class CTeOS_300_infCTe_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Identification group, first child of infCte.
        /// </summary>
        public CTeOS_300_infCTe_ide_VO ide;
        public CTeOS_300_infCTe_compl_VO compl;
        public CTeOS_300_infCTe_emit_VO emit;
        public CTeOS_300_infCTe_toma_VO toma;
        public CTeOS_300_infCTe_vPrest_VO vPrest;
        public CTeOS_300_infCTe_imp_VO imp;
        /// <summary>
        /// Normal, complement and cancellation groups. The caller sets the one that applies.
        /// </summary>
        public CTeOS_300_infCTe_infCTeNorm_VO infCTeNorm;
        public CTeOS_300_infCTe_infCteComp_VO infCteComp;
        public CTeOS_300_infCTe_infCteAnu_VO infCteAnu;
        public CTeOS_300_infCTe_autXML_VO autXML;
        /// <summary>
        /// Written last among the child elements.
        /// </summary>
        public CTeOS_300_infCTe_infRespTec_VO infRespTec;

        /// <summary>
        /// Attribute of infCte. An empty string is written as versao="".
        /// </summary>
        [XmlAttribute("versao")]
        public string versao = string.Empty;

        /// <summary>
        /// Attribute of infCte, written alongside versao.
        /// </summary>
        [XmlAttribute("Id")]
        public string Id = string.Empty;

        #endregion
    }

    /// <summary>
    /// The 3.00 identification block. Each field becomes an element in this order, empty when
    /// unset.
    /// </summary>
    public class CTeOS_300_infCTe_ide_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Codes are kept as text so that leading zeros are preserved.
        /// </summary>
        public string cUF = string.Empty;
        public string cCT = string.Empty;
        public string CFOP = string.Empty;
        public string natOp = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string nCT = string.Empty;
        /// <summary>
        /// Timestamp kept as text exactly as supplied.
        /// </summary>
        public string dhEmi = string.Empty;
        public string tpImp = string.Empty;
        public string tpEmis = string.Empty;
        public string cDV = string.Empty;
        public string tpAmb = string.Empty;
        public string tpCTe = string.Empty;
        public string procEmi = string.Empty;
        public string verProc = string.Empty;
        public string cMunEnv = string.Empty;
        public string xMunEnv = string.Empty;
        public string UFEnv = string.Empty;
        public string modal = string.Empty;
        public string tpServ = string.Empty;
        public string indIEToma = string.Empty;
        /// <summary>
        /// Start and end municipality and state, written in this order.
        /// </summary>
        public string cMunIni = string.Empty;
        public string xMunIni = string.Empty;
        public string UFIni = string.Empty;
        public string cMunFim = string.Empty;
        public string xMunFim = string.Empty;
        public string UFFim = string.Empty;
        #endregion

        #region Propriedades

        /// <summary>
        /// <para>Elemento: 		infPercurso</para>
        /// <para>Descritivo:	Informações do percurso do CTeOS</para>
        /// <para>Ocorrência: 	0-10</para>
        /// <para>Tipo: 		CTeOS_300_infCTe_ide_infPercurso_VO</para>
        /// </summary>
        [XmlElement(ElementName = "infPercurso", Type = typeof(CTeOS_300_infCTe_ide_infPercurso_VO))]
        public System.Collections.ArrayList infPercurso = new System.Collections.ArrayList();
        /// <summary>
        /// Contingency time and justification, written after the infPercurso list.
        /// </summary>
        public string dhCont = string.Empty;
        /// <summary>
        /// Written last in ide.
        /// </summary>
        public string xJust = string.Empty;
        #endregion
    }

    /// <summary>
    /// <para>Elemento: 		infPercurso</para>
    /// <para>Descritivo:	Informações do percurso do CTeOS</para>
    /// <para>Ocorrência: 	0-10</para>
    /// <para>Tipo: 		CTeOS_300_infCTe_ide_infPercurso_VO</para>
    /// </summary>
    public class CTeOS_300_infCTe_ide_infPercurso_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Two-letter state of each route entry.
        /// </summary>
        public string UFPer = string.Empty; // R... UF do percurso / N02

        #endregion
    }

    /// <summary>
    /// The 3.00 complement block, with the same fields as its 4.00 counterpart.
    /// </summary>
    public class CTeOS_300_infCTe_compl_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Opens compl. It is paired with xCaracSer as the note requires.
        /// </summary>
        public string xCaracAd = string.Empty; // O... CARAC-ADTAXA/-/62  !!!OPCIONAIS PORÉM SE PASSAR OU UM OU OUTRO, OS DOIS DEVEM SER TRANSMITIDOS COM VALOR.
        public string xCaracSer = string.Empty; // O... CARAC-SERTAXA/-/30 !!!OPCIONAIS PORÉM SE PASSAR OU UM OU OUTRO, OS DOIS DEVEM SER TRANSMITIDOS COM VALOR.
        /// <summary>
        /// A length range starting at zero allows it to be empty.
        /// </summary>
        public string xEmi = string.Empty; // N... NOME-EMISSOR / 0-15
        /// <summary>
        /// Up to 2000 characters.
        /// </summary>
        public string xObs = string.Empty; // O... OBSERVAÇÃO DO CONHECIMENTO/0-2000  
        #endregion

        #region Propriedades

        /// <summary>
        /// <para>Elemento: 		ObsCont</para>
        /// <para>Descritivo:	Campo(s) de observações de interesse do Contribuinte</para>
        /// <para>Ocorrência: 	0-10</para>
        /// <para>Tipo: 		CTeOS_300_infCTe_compl_ObsCont_VO</para>
        /// </summary>
        [XmlElement(ElementName = "ObsCont", Type = typeof(CTeOS_300_infCTe_compl_ObsCont_VO))]
        public System.Collections.ArrayList ObsCont = new System.Collections.ArrayList();

        /// <summary>
        /// <para>Elemento: 		ObsFisco</para>
        /// <para>Descritivo:	Campo(s) de observações de interesse do FISCO</para>
        /// <para>Ocorrência: 	0-10</para>
        /// <para>Tipo: 		CTeOS_300_infCTe_compl_ObsFisco_VO</para>
        /// </summary>
        [XmlElement(ElementName = "ObsFisco", Type = typeof(CTeOS_300_infCTe_compl_ObsFisco_VO))]
        public System.Collections.ArrayList ObsFisco = new System.Collections.ArrayList();
        #endregion
    }

    /// <summary>
    /// Same shape as the 4.00 ObsCont. xCampo is an attribute and xTexto is an element.
    /// </summary>
    public class CTeOS_300_infCTe_compl_ObsCont_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Campo de preenchimento obrigatório caso utilize o Grupo ObsCont</para>
        /// </summary>
        [XmlAttribute(AttributeName = "xCampo")]
        public string xCampo = string.Empty; //R ... / C / 20

        /// <summary>
        /// <para>Campo de preenchimento obrigatório caso utilize o Grupo ObsCont</para>
        /// </summary>
        public string xTexto = string.Empty; //R ... / C / 160

        #endregion
    }

    /// <summary>
    /// Same shape as the 4.00 ObsFisco.
    /// </summary>
    public class CTeOS_300_infCTe_compl_ObsFisco_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Campo de preenchimento obrigatório caso utilize o Grupo ObsFisco</para>
        /// </summary>
        [XmlAttribute(AttributeName = "xCampo")]
        public string xCampo = string.Empty; //R ... / C / 20

        /// <summary>
        /// <para>Campo de preenchimento obrigatório caso utilize o Grupo ObsFisco</para>
        /// </summary>
        public string xTexto = string.Empty; //R ... / C / 160

        #endregion
    }

    /// <summary>
    /// The 3.00 issuer block, with the same order as 4.00 but without ISUFEmit.
    /// </summary>
    public class CTeOS_300_infCTe_emit_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// <para>Elemento: 		enderEmit</para>
        /// <para>Descritivo:	Endereço do Emitente do CTe.</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		      CTeOS_300_infCTe_emit_enderEmit_VO</para>
        /// </summary>
        public CTeOS_300_infCTe_emit_enderEmit_VO enderEmit;
        /// <summary>
        /// Written after enderEmit. Kept as text to preserve leading zeros.
        /// </summary>
        public string CNPJ = string.Empty; // R... CNPJ DO EMITENTE / N 14 / - / “CNPJ de Emitente”
        public string IE = string.Empty; // R... IE DO EMITENTE / N 2-14 / “Ie de Emitente” 
        public string IEST = string.Empty; // O... Inscrição no Estado de Origem da Prestação do Serviço / N 2-14
        public string xNome = string.Empty; // R... Razão Social do Emitente/ C / 2-60
        public string xFant = string.Empty; // O... Nome Fantasia/C/1-60
        /// <summary>
        /// Written last in the 3.00 emit.
        /// </summary>
        public string CRT = string.Empty; // R... Código de Regime Tributário / N / 1/1
        #endregion
    }

    /// <summary>
    /// The 3.00 issuer address, with the same fields and order as 4.00.
    /// </summary>
    public class CTeOS_300_infCTe_emit_enderEmit_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Field order sets the child order of enderEmit.
        /// </summary>
        public string xLgr = string.Empty; // R... Logradouro de Emitente do CTeOS / C / 2-60 
        public string nro = string.Empty; // R... Número de endereco de Emitente do CTeOS / C / 1-60 
        public string xCpl = string.Empty; // O... Complemento / C / 1-60
        public string xBairro = string.Empty; // R... / C / 2-60 
        /// <summary>
        /// Seven-digit IBGE code kept as text.
        /// </summary>
        public string cMun = string.Empty; // R... Tabela do IBGE para código de município / N 7 / 
        public string xMun = string.Empty; // R... Tabela do IBGE para nome de município / C 2-60 
        /// <summary>
        /// Eight digits, no separator.
        /// </summary>
        public string CEP = string.Empty; // R... CEP O CEP de endereço de Emitente do CTe. / N 8 / “CEP de endereço” 
        public string UF = string.Empty; // R... Estado de endereço de Emitente do CTe. / C 2/2 / 
        /// <summary>
        /// Digits only, 7-12.
        /// </summary>
        public string fone = string.Empty; // O... Telefone / N 7-12

        // Elementos que devem ser deprecados após a refatoração das StyleSheets 
        public string endereco = string.Empty;
        /// <summary>
        /// Serialized after fone, as in the 4.00 issuer address.
        /// </summary>
        public string enderecoLogradouro = string.Empty;
        #endregion
    }
}
