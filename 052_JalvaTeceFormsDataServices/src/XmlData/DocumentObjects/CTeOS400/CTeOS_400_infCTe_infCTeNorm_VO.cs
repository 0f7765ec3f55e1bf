using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{   
    /// <summary>
    /// <para>Elemento: 		infCTeNorm</para>
    /// <para>Descritivo:	[OBRIGATÓRIA] Informações do CTe Normal e Substituto</para>
    /// <para>Ocorrência: 	0-1</para>
    /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_VO</para>
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// <para>Elemento: 		infServico</para>
        /// <para>Descritivo:	[OBRIGATÓRIA] Informações do serviço prestado</para>
        /// <para>Ocorrência: 	1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_infServico_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_infCTeNorm_infServico_VO infServico;
        
        /// <summary>
        /// <para>Elemento: 		infModal</para>
        /// <para>Descritivo:	[OBRIGATÓRIA] Informações específicas do CT-e de acordo com o Modal de transporte</para>
        /// <para>Ocorrência: 	1</para>
        /// <para>Tipo:       CTeOS_400_infCTe_infModal_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_infModal_VO infModal;

		/// <summary>
        /// <para>Elemento: 		infCteSub</para>
        /// <para>Descritivo:	[OPCIONAL] Informações do CTe Substituto</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		    CTeOS_400_infCTe_infCTeNorm_infCteSub_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_infCTeNorm_infCteSub_VO infCteSub;

        /// <summary>
        /// <para>Elemento: 		cobr</para>
        /// <para>Descritivo:	[OPCIONAL] Informações de Cobrança</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_cobr_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_infCTeNorm_cobr_VO cobr;

        /// <summary>
        /// <para>Elemento: 		infDocRef</para>
        /// <para>Descritivo:	[OPCIONAL] Grupo de Informações de Documentos anteriores</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_infDocRef_VO</para>
        /// </summary>
        [XmlElement(ElementName = "infDocRef", Type = typeof(CTeOS_400_infCTe_infDocRef_VO))]
        public System.Collections.ArrayList infDocRef = new System.Collections.ArrayList();

        /// <summary>
        /// <para>Elemento: 		seg</para>
        /// <para>Descritivo:	[OPCIONAL] Informações de Seguro</para>
        /// <para>Ocorrência: 	0-99</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_seg_VO</para>
        /// </summary>
        [XmlElement(ElementName = "seg", Type = typeof(CTeOS_400_infCTe_infCTeNorm_seg_VO))]
        public System.Collections.ArrayList seg = new System.Collections.ArrayList();

        /// <summary>
        /// Forty-four-digit key kept as text.
        /// </summary>
        public string refCTeCanc = string.Empty; // O... Chave de acesso do CTe a ser cancelado / N 44
                
        /// <summary>
        /// <para>Elemento: 		infGTVe</para>
        /// <para>Descritivo:	[OBRIGATÓRIO] Informações do Grupo GTVe</para>
        /// <para>Ocorrência: 	0-100</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_infGTVe_VO</para>
        /// </summary>
        [XmlElement(ElementName = "infGTVe", Type = typeof(CTeOS_400_infCTe_infCTeNorm_infGTVe_VO))]
        public System.Collections.ArrayList infGTVe = new System.Collections.ArrayList();
        
        #endregion
    }

    /// <summary>
    /// Written only when infServico is non-null.
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_infServico_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// <para>Elemento: 		infQ </para>
        /// <para>Descritivo:	[OBRIGATÓRIA] Informações de Quantidade</para>
        /// <para>Ocorrência: 	1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_infServico_infQ_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_infCTeNorm_infServico_infQ_VO infQ;

        /// <summary>
        /// Optional description, written after infQ.
        /// </summary>
        public string xDescServ = string.Empty; // O... Nome do Produto Predominante / C / 2-60

        #endregion
    }

    /// <summary>
    /// Quantity holder with a single field.
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_infServico_infQ_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// The v4 notation means four decimal places, for example "1.5000".
        /// </summary>
        public string qCarga = string.Empty; // R... Quantidade / N 1-11 v4
        
        #endregion
    }

    /// <summary>
    /// Each infDocRef list entry writes these five fields in order.
    /// </summary>
    public class CTeOS_400_infCTe_infDocRef_VO : XmlDataBaseClass
    {
        #region Public Fields

        public string nDoc = string.Empty; // O... Número do documento / N 1-20 // 
        public string serie = string.Empty; // O... Série do documento / N 1-3 // 
        public string subserie = string.Empty; // O... Subsérie do documento / N 1 / 
        /// <summary>
        /// Ten characters, matching the AAAA-MM-DD date form used elsewhere in these classes.
        /// </summary>
        public string dEmi = string.Empty; // O... Data da emissão do documento / N 10 // 
        public string vDoc = string.Empty; // O... Valor de Documento / N 1-13

        #endregion
    }

    /// <summary>
    /// Each seg list entry writes the responsible party, the insurer and the policy number.
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_seg_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Required code kept as text.
        /// </summary>
        public string respSeg = string.Empty; // R... Responsável pelo Seguro  (Valores Válidos) 
        public string xSeg = string.Empty; // O... Nome da Seguradora / C / 2-30 / - / “Nome da Seguradora” 
        public string nApol = string.Empty; // O... Número da Apólice / C / 1-20 / - / ”Número da Apólice” 

        #endregion
    }

    /// <summary>
    /// Carries the modal version attribute together with the optional rodoOS group.
    /// </summary>
    public class CTeOS_400_infCTe_infModal_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Elemento: 		rodoOS</para>
        /// <para>Descritivo:	[OPCIONAL] Informações específicas do CT-e de acordo com o Modal de transporte rodoviário</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_rodoOS_VO</para>
        /// </summary>
        public CTeOS_400_rodoOS_VO rodoOS;
        /// <summary>
        /// Written as an attribute of infModal. An empty string still produces versaoModal="".
        /// </summary>
        [XmlAttribute(AttributeName = "versaoModal")]
        public string versaoModal = string.Empty;
        #endregion
    
    }

    /// <summary>
    /// Substitute document data. The key fields follow tomaICMS.
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_infCteSub_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Elemento: 		tomaICMS</para>
        /// <para>Descritivo:	[OPCIONAL] Informações do CTe Substituto para correção de tomador</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_InfCteSub_tomaICMS_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_infCTeNorm_InfCteSub_tomaICMS_VO tomaICMS;

        /// <summary>
        /// Forty-four-character key.
        /// </summary>
        public string chCte = string.Empty; // O... Informar a chave do Cte de Referencia / C / 44

        /// <summary>
        /// Written after chCte, using the same key size.
        /// </summary>
        public string refCteAnu = string.Empty; // O... Informar a chave do Cte de Referencia / C / 44

        #endregion
    }

    /// <summary>
    /// Taker correction group. refNF is written before the two key fields.
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_InfCteSub_tomaICMS_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Elemento: 		refNF</para>
        /// <para>Descritivo:	[OPCIONAL] Informações da NF para correção do tomador do serviço</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_InfCteSub_tomaICMS_RefNF_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_infCTeNorm_InfCteSub_tomaICMS_RefNF_VO refNF;

        /// <summary>
        /// Key of the related NF-e.
        /// </summary>
        public string refNFe = string.Empty; // O... Utilizada para informar a chave de acesso 9a NF-e relacionada ao CT-e Modelo 57

        /// <summary>
        /// Written last in tomaICMS.
        /// </summary>
        public string refCte = string.Empty; // O... Informar a chave do CT-e Substituído

        #endregion
    }

    /// <summary>
    /// Fields of a referenced paper invoice, written in this order.
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_InfCteSub_tomaICMS_RefNF_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// CNPJ and CPF are both emitted. The one that does not apply stays empty.
        /// </summary>
        public string CNPJ = string.Empty; // O... CNPJ Emitente da NF
        public string CPF = string.Empty; // O... CPF Emitente da NF
        public string mod = string.Empty; // O... Modelo da NF / C / 2 / - / “Modelo da NF” 
        public string serie = string.Empty; // O... Série da NF / N 1-5 / - / “Número de Série” 
        public string subserie = string.Empty; // O... Subsérie da NF / N 1-3 / - / “Número de Subsérie” 
        public string nro = string.Empty; // O... Número da NF / N 1-20 / - / “Número da NF” 
        public string valor = string.Empty; // O... Valor da NF / N 1-13 / - / “Valor da NF” 
        /// <summary>
        /// Ten characters in AAAA-MM-DD form.
        /// </summary>
        public string dEmi = string.Empty; // O... Data de Emissão da NF / N 10 / AAAA-MM-DD / “Data de Emissão da NF”

        #endregion
    }

    /// <summary>
    /// Billing group. fat is written before the dup list.
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_cobr_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Elemento: 		fat</para>
        /// <para>Descritivo:	[OPCIONAL] Informações sobre a Fatura</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_cobr_fat_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_infCTeNorm_cobr_fat_VO fat;

        /// <summary>
        /// <para>Elemento: 		dup</para>
        /// <para>Descritivo:	[OPCIONAL] Informações sobre a Duplicata</para>
        /// <para>Ocorrência: 	0-120</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_cobr_dup_VO</para>
        /// </summary>
        [XmlElement(ElementName = "dup", Type = typeof(CTeOS_400_infCTe_infCTeNorm_cobr_dup_VO))]
        public System.Collections.ArrayList dup = new System.Collections.ArrayList();
        #endregion
    }

    /// <summary>
    /// Invoice totals are stored as text. vLiq is not derived from vOrig and vDesc here; for
    /// example, 100.00 minus 10.00 would be 90.00, supplied by the caller.
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_cobr_fat_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Free-text invoice number of 1-60 characters.
        /// </summary>
        public string nFat = string.Empty; // O... Número da fatura / C / 1-60 / - / “Número de Fatura” ;        
        public string vOrig = string.Empty; // O... Valor Original da fatura / N 1-15 / - / “Valor Original” 
        public string vDesc = string.Empty; // O... Valor do desconto da fatura / N 1-15 / - / “Valor do Desconto” 
        public string vLiq = string.Empty; // O... Valor líquido da fatura / N 1-15 / - / “Valor Líquido”

        #endregion
    }

    /// <summary>
    /// Each dup list entry writes the number, due date and value.
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_cobr_dup_VO : XmlDataBaseClass
    {
        #region Private Fields

        public string nDup = string.Empty; // O... Número da duplicata / C / 1-60 / - / “Número da Duplicata” 
        /// <summary>
        /// Ten characters in AAAA-MM-DD form.
        /// </summary>
        public string dVenc = string.Empty; // O... Data de vencimento da duplicata / N 10 / AAAA-MM-DD / “Data de Vencimento” 
        public string vDup = string.Empty; // O... Valor da duplicata / N 1-15 / - / “Valor da Duplicata”

        #endregion
    }

    /// <summary>
    /// <para>Elemento: 		infGTVe</para>
    /// <para>Descritivo:	[OBRIGATÓRIO] Informações do Grupo GTVe</para>
    /// <para>Ocorrência: 	0-100</para>
    /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_infGTVe_VO</para>
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_infGTVe_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Forty-four-digit key. It is written before the Comp list.
        /// </summary>
        public string chCTe = string.Empty; // R... [OBRIGATÓRIO] Chave de Acesso da GTV-e / N 44

        /// <summary>
        /// <para>Elemento: 		Comp</para>
        /// <para>Descritivo:	[OBRIGATÓRIO] Informações dos Componentes do Valor da Carga</para>
        /// <para>Ocorrência: 	1-20</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_infCTeNorm_infGTVe_Comp_VO</para>
        /// </summary>
        [XmlElement(ElementName = "Comp", Type = typeof(CTeOS_400_infCTe_infCTeNorm_infGTVe_Comp_VO))]
        public System.Collections.ArrayList Comp = new System.Collections.ArrayList();
        #endregion
    }

    /// <summary>
    /// Each GTVe Comp entry writes the type, value and description in this order.
    /// </summary>
    public class CTeOS_400_infCTe_infCTeNorm_infGTVe_Comp_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Type code of up to ten characters.
        /// </summary>
        public string tpComp = string.Empty; // R... [OBRIGATÓRIO] Tipo de Componente / C 1-10
        public string vComp = string.Empty; // R... [OBRIGATÓRIO] Valor Parcial do Tipo de Componente / N 1-15
        /// <summary>
        /// Per its note, this is needed when tpComp is 99; otherwise it may be empty.
        /// </summary>
        public string xComp = string.Empty; // R... [OBRIGATÓRIO] Descrição do Componente - (Obrigatório caso tp comp=99-Outros) / C 0-15

        #endregion
    }

    /// <summary>
    /// Holds only the key of the document being complemented.
    /// </summary>
    public class CTeOS_400_infCTe_infCteComp_VO : XmlDataBaseClass
    {
        #region Properties

        /// <summary>
        /// Forty-four-digit key kept as text.
        /// </summary>
        public string chCTe = string.Empty; // R Chave de acesso do CTe a ser complementado / N 44        
        
        #endregion
    }

    /// <summary>
    /// Key and date of the document being cancelled or complemented.
    /// </summary>
    public class CTeOS_400_infCTe_infCteAnu_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// Forty-four-digit key.
        /// </summary>
        public string chCte = string.Empty; // R... Chave de acesso do CTe a ser complementado/Anulado / N 44

        /// <summary>
        /// Ten-character date.
        /// </summary>
        public string dEmi = string.Empty; // R... Data de Emissão / N  / N10

        #endregion
    }

    /// <summary>
    /// CNPJ and CPF are both written. Only one is expected to carry a value.
    /// </summary>
    public class CTeOS_400_infCTe_autXML_VO : XmlDataBaseClass
    {
        #region Properties

        /// <summary>
        /// Written before CPF in autXML.
        /// </summary>
        public string CNPJ = string.Empty; // O... CNPJ Autorizado para download do XML pela SEFAZ/RFB
        public string CPF = string.Empty; // O... CPF Autorizado para download do XML pela SEFAZ/RFB
        
        #endregion
    }

    /// <summary>
    /// Technical contact group. Declaration order sets the output order.
    /// </summary>
    public class CTeOS_400_infCTe_infRespTec_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// Fourteen-digit CNPJ kept as text.
        /// </summary>
        public string CNPJ = string.Empty; //R...* Preenchido com o CNPJ da empresa desenvolvedora do aplicativo emissor do CT-e
        public string xContato = string.Empty; //R... Preenchido com o nome da pessoa a ser contatada C 2-60
        public string email = string.Empty; //R... Preenchido com o e-mail da pessoa a ser contatada C 6-60
        public string fone = string.Empty; //R... Preenchido com o telefone da pessoa a ser contatada N 7-14
        /// <summary>
        /// Identifier written before its hash, both optional.
        /// </summary>
        public string idCSRT = string.Empty; //O... Identificador do CSRT. Deve ser informado para habilitar o QRCode do objeto C 03
        /// <summary>
        /// Hash of 0-32 characters, written last.
        /// </summary>
        public string hashCSRT = string.Empty; //O... Hash do CSRT. Deve ser informado para habilitar o QRCode do objeto C 0-32 
        
        #endregion
    }	        

    /// <summary>
    /// <para>Informações específicas do CT-e de acordo com o Modal de transporte rodoviário</para>
    /// </summary>
    public class CTeOS_400_rodoOS_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// <para>Elemento: 		veic</para>
        /// <para>Descritivo:	[OBRIGATÓRIO] Dados do veículo rodoviário de transporte da mercadoria</para>
        /// <para>Ocorrência: 	1</para>
        /// <para>Tipo: 		CTeOS_400_rodoOS_veic_VO</para>
        /// </summary>
        public CTeOS_400_rodoOS_veic_VO veic;

        /// <summary>
        /// <para>Elemento: 		infFretamento</para>
        /// <para>Descritivo:	[OPCIONAL] Informações de Fretamento (Utilizado somente com o tpServ 7-Rodoviário de Cargas ?).</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_rodoOS_infFretamento_VO</para>
        /// </summary>
        public CTeOS_400_rodoOS_infFretamento_VO infFretamento;

        /// <summary>
        /// Optional ANTT registration. It is written after veic and infFretamento.
        /// </summary>
        public string TAF = string.Empty; //[OPCIONAL] Registro obtido junto à ANTT para exploração da atividade / C / 1-14
        /// <summary>
        /// Written last in rodoOS.
        /// </summary>
        public string NroRegEstadual = string.Empty; //[OPCIONAL] Número do Registro do Transportador junto ao órgão estadual / C / 1-30
        #endregion
    }

    /// <summary>
    /// <para>Elemento: 		veic</para>
    /// <para>Descritivo:	Dados do Veículo Rodoviário</para>
    /// <para>Ocorrência: 	1</para>
    /// <para>Tipo: 		CTeOS_400_rodoOS_veic_VO</para>
    /// </summary>
    public class CTeOS_400_rodoOS_veic_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Elemento: 		prop</para>
        /// <para>Descritivo:	 Dados do proprietário do veículo de transporte da mercadoria (Preenchimento obrigatório nos casos onde o emitente do CT-e for diferente do proprietário do veículo, neste caso os dados do proprietário deverão ser preenchidos)</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_rodoOS_veic_prop_VO</para>
        /// </summary>
        public CTeOS_400_rodoOS_veic_prop_VO prop;

        /// <summary>
        /// Seven-character plate without a separator.
        /// </summary>
        public string placa = string.Empty; //R... Placa do Veículo/ C / 7
        /// <summary>
        /// Kept as text so that leading zeros in 9-11 digits are preserved.
        /// </summary>
        public string RENAVAM = string.Empty; //R... RENAVAM do veículo/ N / 9-11
        /// <summary>
        /// Two-letter state abbreviation.
        /// </summary>
        public string UF = string.Empty; //R... UF do Veículo / C / 2
        #endregion
    }

    /// <summary>
    /// Vehicle owner group, written when prop is non-null.
    /// </summary>
    public class CTeOS_400_rodoOS_veic_prop_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// CPF and CNPJ are both emitted. The one that does not apply stays empty.
        /// </summary>
        public string CPF = string.Empty; //RC... CPF do proprietário/ C / 11
        public string CNPJ = string.Empty; //RC... CNPJ do proprietário/ C / 14
        /// <summary>
        /// Optional ANTT registration of up to fourteen characters.
        /// </summary>
        public string TAF = string.Empty; //[OPCIONAL] Registro obtido junto à ANTT para exploração da atividade do Transportador Autônomo de Cargas/ C / 1-14
        public string NroRegEstadual = string.Empty; //[OPCIONAL] Número do Registro do Transportador Autônomo de Carga junto ao órgão estadual/ C / 1-30
        /// <summary>
        /// Owner name of 2-20 characters, shorter than other name fields.
        /// </summary>
        public string xNome = string.Empty; //R... Nome do Proprietário Veículo rodoviárío/ C / 2-20
        public string IE = string.Empty; //R... IE do proprietário do Veículo Rodoviário/ C /
        public string UF = string.Empty; //R... UF do endereço do Veículo Rodoviário/ C /
        /// <summary>
        /// One-character owner type code.
        /// </summary>
        public string tpProp = string.Empty; //R... Tipo do propietário/ C / 1
        #endregion
    }

    /// <summary>
    /// <para>Elemento: 		infFretamento</para>
    /// <para>Descritivo:	 Informações de Fretamento (Utilizado somente com o tpServ 7-Rodoviário de Cargas ?).</para>
    /// <para>Ocorrência: 	0-1</para>
    /// <para>Tipo: 		CTeOS_400_rodoOS_infFretamento_VO</para>
    /// </summary>
    public class CTeOS_400_rodoOS_infFretamento_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// A single character, R or N.
        /// </summary>
        public string tpFretamento = string.Empty; //R... Informar se é reembolsável (R) ou não reembolsável (N)/ C / 1
        /// <summary>
        /// Written after tpFretamento. The time zone follows the origin state as noted.
        /// </summary>
        public string dhViagem = string.Empty; //R... Data e hora de início da viagem, no fuso horário da UF da origem da prestação/ D
        #endregion
    }

    /// <summary>
    /// <para>Elemento: 		cteOSProc</para>
    /// <para>Descritivo:	CTe processado</para>
    /// <para>Ocorrência: 	0-1</para>
    /// <para>Tipo: 		CTeOS_400_cteOSProc_VO</para>
    /// </summary>
    [XmlRoot(ElementName = "cteOSProc")]
    public class CTeOS_400_cteOSProc_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Document and protocol, written in this order under the cteOSProc root.
        /// </summary>
        public CTeOS_400_VO CTeOS;
        /// <summary>
        /// Authorization protocol, omitted when null.
        /// </summary>
        public CTeOS_400_cteOSProc_protCTe_VO protCTe;

        /// <summary>
        /// Root attribute. It is written as versao="" when unset.
        /// </summary>
        [XmlAttribute("versao")]
        public string versao = string.Empty;

        #endregion
    }

    /// <summary>
    /// <para>Elemento: 		protCTe</para>
    /// <para>Descritivo:	Protocolo de Uso na CTe</para>
    /// <para>Ocorrência: 	1</para>
    /// <para>Tipo: 		CTeOS_400_cteOSProc_protCTe_VO</para>
    /// </summary>
    public class CTeOS_400_cteOSProc_protCTe_VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// <para>Elemento: 		infProt</para>
        /// <para>Descritivo:	Informações do Protocolo de Autorização de uso do CTe</para>
        /// <para>Ocorrência: 	1</para>
        /// <para>Tipo: 		CTeOS_400_cteOSProc_protCTe_infProt_VO</para>
        /// </summary>
        public CTeOS_400_cteOSProc_protCTe_infProt_VO infProt;

        /// <summary>
        /// <para>Elemento: 		infFisco</para>
        /// <para>Descritivo:	Informações Complementares de interesse da SEFAZ</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_cteOSProc_protCTe_infFisco_VO</para>
        /// </summary>
        public CTeOS_400_cteOSProc_protCTe_infFisco_VO infFisco;

        /// <summary>
        /// Attribute of protCTe, separate from the root versao.
        /// </summary>
        [XmlAttribute("versao")]
        public string versao = string.Empty;

        #endregion
    }

    /// <summary>
    /// <para>Elemento: 		infFisco</para>
    /// <para>Descritivo:	Informações Complementares de interesse da SEFAZ</para>
    /// <para>Ocorrência: 	0-1</para>
    /// <para>Tipo: 		CTeOS_400_cteOSProc_protCTe_infFisco_VO</para>
    /// </summary>
    public class CTeOS_400_cteOSProc_protCTe_infFisco_VO : XmlDataBaseClass
    {
        #region Public Fields
        /// <summary>
        /// Message code and text, written in this order.
        /// </summary>
        public string cMsg = string.Empty;
        /// <summary>
        /// Free text of the message.
        /// </summary>
        public string xMsg = string.Empty;
        #endregion
    }

    /// <summary>
    /// <para>Elemento: 		infProt</para>
    /// <para>Descritivo:	Informações do Protocolo de Autorização de uso do CTe</para>
    /// <para>Ocorrência: 	1</para>
    /// <para>Tipo: 		CTeOS_400_cteOSProc_protCTe_infProt_VO</para>
    /// </summary>
    public class CTeOS_400_cteOSProc_protCTe_infProt_VO : XmlDataBaseClass
    {
        #region Public Fields
        /// <summary>
        /// Written as the Id attribute of infProt. The note describes its composition.
        /// </summary>
        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty; //O... Atributo Id, id do protocolo a ser cancelado "ID" +  CST(final CST) + ANO(4) + RANDOM(15: rejeição SCAN 467/2008)
        /// <summary>
        /// Protocol fields are written in this order.
        /// </summary>
        public string tpAmb = string.Empty;
        public string verAplic = string.Empty;
        /// <summary>
        /// Forty-four-digit key of the authorized document.
        /// </summary>
        public string chCTe = string.Empty;
        /// <summary>
        /// Receipt timestamp kept as text exactly as returned.
        /// </summary>
        public string dhRecbto = string.Empty;
        public string nProt = string.Empty;
        public string digVal = string.Empty;
        /// <summary>
        /// Status code as text, followed by its reason.
        /// </summary>
        public string cStat = string.Empty;
        public string xMotivo = string.Empty;
        #endregion
    }

    /// <summary>
    /// Wraps the document used in stylesheet rendering together with the extra documents. Both
    /// members are created at construction, so neither is null by default.
    /// </summary>
    public class CTeOSFullOriginalDocument400VO : XmlDataBaseClass
    {
        #region Public Fields
        
        /// <summary>
        /// <para>Documento sendo simulada uma emissão pela renderização de StyleSheet</para>
        /// </summary>
        public CTeOSItem400VO OriginalDocument = new CTeOSItem400VO();
        
        /// <summary>
        /// <para>Outros documentos que DEVEM SER usados na renderização de StyleSheet,
        /// a fim de se preencher informações referentes dados de outros documentos (Exemplo: 20 NF-es X 1 CT-e)</para>
        /// </summary>
        public System.Collections.ArrayList Additionals = new System.Collections.ArrayList();

        #endregion
    }

    /// <summary>
    /// Holds only a document reference. It is left out when null.
    /// </summary>
    public class CTeOSItem400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Emitted as the single child of CTeOSItem400VO.
        /// </summary>
        public CTeOS_400_infCTe_infDocRef_VO infDocRef;

        #endregion
    }

}
