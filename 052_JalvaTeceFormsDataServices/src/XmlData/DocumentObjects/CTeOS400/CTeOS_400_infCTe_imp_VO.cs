using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{   
    /// <summary>
    /// <para>Elemento: 		imp</para>
    /// <para>Descritivo:	Informações relativas ao Imposto</para>
    /// <para>Ocorrência: 	0-1</para>
    /// <para>Tipo: 		CTeOS_400_infCTe_imp_VO</para>
    /// </summary>
    public class CTeOS_400_infCTe_imp_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Elemento: 		ICMS</para>
        /// <para>Descritivo:	Informações relativas ao ICMS</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_imp_ICMS_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_imp_ICMS_VO ICMS;

        /// <summary>
        /// <para>Elemento: 		ICMSUFFim</para>
        /// <para>Descritivo:	Informações relativas ao ICMS devido na UF de término da prestação, nas operações interestaduais de serviços de transporte</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_imp_ICMSUFFim_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_imp_ICMSUFFim_VO ICMSUFFim;

        /// <summary>
        /// <para>Elemento: 		infTribFed</para>
        /// <para>Descritivo:	Informações de tributos federais</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_imp_infTribFed_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_imp_infTribFed_VO infTribFed;

        /// <summary>
        /// <para>Informações dos Tributos de IBS, CBS e IS</para>
        /// </summary>
        public CTeIBSCBS400VO IBSCBS = null;


        /// <summary>
        /// The N11v2 note means up to eleven integer digits and two decimals. For example,
        /// "12345.67" fits the stated 1-15 length.
        /// </summary>
        public string vTotTrib = string.Empty; // O... Valor Aproximado dos Tributos / N 1-15 / N11v2 / 
        /// <summary>
        /// Up to 2000 characters of free text, written after vTotTrib in imp.
        /// </summary>
        public string infAdFisco = string.Empty; // O... Informações adicionais de interesse do Fisco / C 0-2000 / - / “Informações adicionais de interesse do fisco” 
        /// <summary>
        /// Declared last, so it follows infAdFisco and the nested groups declared above it. Emitted
        /// empty when unset, like the other string fields.
        /// </summary>
        public string vTotDFe = string.Empty; // PL_100 Valor Total do Documentos Fiscal Eletrônico (Calculado pelo Emitente).
        #endregion

    }

    /// <summary>
    /// Holds one reference per ICMS taxation group. Only the groups that are set to non-null are
    /// written, so the caller decides which group appears by assigning it.
    /// </summary>
    public class CTeOS_400_infCTe_imp_ICMS_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// <para>Elemento: 		ICMS00</para>
        /// <para>Descritivo:	Tributação ICMS  00</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_imp_ICMS_ICMS00_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_imp_ICMS_ICMS00_VO ICMS00;

        /// <summary>
        /// <para>Elemento: 		ICMS20</para>
        /// <para>Descritivo:	Tributação ICMS 20</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_imp_ICMS_ICMS20_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_imp_ICMS_ICMS20_VO ICMS20;

        /// <summary>
        /// <para>Elemento: 		ICMS45</para>
        /// <para>Descritivo:	Tributação ICMS 45</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_imp_ICMS_ICMS45_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_imp_ICMS_ICMS45_VO ICMS45;

        /// <summary>
        /// <para>Elemento: 		ICMS90</para>
        /// <para>Descritivo:	Tributação ICMS 90</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_imp_ICMS_ICMS90_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_imp_ICMS_ICMS90_VO ICMS90;

        /// <summary>
        /// <para>Elemento: 		ICMSOutraUF</para>
        /// <para>Descritivo:		Tributação ICMS Outra UF</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_imp_ICMS_ICMSOutraUF_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_imp_ICMS_ICMSOutraUF_VO ICMSOutraUF;

        /// <summary>
        /// <para>Elemento: 		ICMSSN</para>
        /// <para>Descritivo:	Tributação ICMS SN</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_imp_ICMS_ICMSSN_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_imp_ICMS_ICMSSN_VO ICMSSN;

        /// <summary>
        /// <para>Informações do ICMS previsto pelo prestador na Pagamento Antecipado via Chave de NF3e</para>
        /// </summary>
        public CTeOSICMSPrevistoPagtoAntecip400VO gICMSPrevistoPagtoAntecip = null;

        #endregion
    }

    /// <summary>
    /// Normal ICMS taxation group. All four values are required and are emitted in this order.
    /// </summary>
    public class CTeOS_400_infCTe_imp_ICMS_ICMS00_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Kept as a two-character string so that the leading zero in codes such as "00" is kept.
        /// </summary>
        public string CST = string.Empty; // R... CST  ; 00 - Tributação normal ICMS; Valores válidos 
        /// <summary>
        /// The 9v2 notation allows nine integer digits and two decimals, for example "1000.00".
        /// </summary>
        public string vBC = string.Empty; // R... Valor da BC do ICMS / N 2 9v2 // 
        /// <summary>
        /// Rate with two integer and two decimal digits, for example "12.00".
        /// </summary>
        public string pICMS = string.Empty; // R... Alíquota do ICMS / N 4 2v2 / - / “Alíquota do ICMS” 
        /// <summary>
        /// Tax value. This class does not compute it from vBC and pICMS; for example, 1000.00 at
        /// 12.00 would be 120.00, supplied by the caller.
        /// </summary>
        public string vICMS = string.Empty; // R... Valor do ICMS / N 4 2v2 / - / “Alíquota do ICMS

        #endregion
    }

    /// <summary>
    /// Reduced-base ICMS group. pRedBC comes before vBC in the output because of declaration order.
    /// </summary>
    public class CTeOS_400_infCTe_imp_ICMS_ICMS20_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Two-character code kept as a string.
        /// </summary>
        public string CST = string.Empty; // R... CST ; 20 - Tributação com BC reduzida do ICMS; Valores válidos 
        /// <summary>
        /// Three integer and two decimal digits. For example, "40.00" means the base is reduced by
        /// forty percent.
        /// </summary>
        public string pRedBC = string.Empty; // R... Percentual da Redução de BC / N 2 3v2 / - / “Percentual da Redução de BC” 
        public string vBC = string.Empty; // R... Valor da BC do ICMS / N 2 9v2 // 
        public string pICMS = string.Empty; // R... Alíquota do ICMS / N 4 2v2 / - / “Alíquota do ICMS” 
        public string vICMS = string.Empty; // R... Valor do ICMS / N 4 2v2 / - / “Alíquota do ICMS 
        /// <summary>
        /// Optional, but emitted as an empty element when unset because of the initializer.
        /// </summary>
        public string vICMSDeson = string.Empty; // O... Valor do ICMS desonerado / N 4 2v2 
        /// <summary>
        /// Eight-character text code, written last in the group.
        /// </summary>
        public string cBenef = string.Empty; // O... CST    ; 20 - cClassTrib que determina a alíquota zero de ICMS para a subcontratação” / C / 8

        #endregion
    }

    /// <summary>
    /// Group for codes 40, 41 and 51 as its note lists. It carries no base or rate fields.
    /// </summary>
    public class CTeOS_400_infCTe_imp_ICMS_ICMS45_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// One group covers three codes, so the caller sets which one applies.
        /// </summary>
        public string CST = string.Empty; // R... CST ; 40, 41, 51; Valores válidos       
        public string vICMSDeson = string.Empty; // O... Valor do ICMS desonerado / N 4 2v2 / / 
        public string cBenef = string.Empty; // O... CST    ; 20 - cClassTrib que determina a alíquota zero de ICMS para a subcontratação” / C / 8,

        #endregion
    }

    /// <summary>
    /// ICMS "others" group. Every field except CST is optional, yet all of them are emitted because
    /// they default to string.Empty.
    /// </summary>
    public class CTeOS_400_infCTe_imp_ICMS_ICMS90_VO : XmlDataBaseClass
    {
        #region Private Fields

        public string CST = string.Empty; // R... CST ; 90 - ICMS outros, Valores válidos 
        public string pRedBC = string.Empty; // O... Percentual da Redução de BC / N 2 3v2 / - / “Percentual da Redução de BC” 
        public string vBC = string.Empty; // O... Valor da BC do ICMS / N 2 9v2 // 
        public string pICMS = string.Empty; // O... Alíquota do ICMS / N 4 2v2 / - / “Alíquota do ICMS” 
        public string vICMS = string.Empty; // O... Valor do ICMS / N 4 2v2 / - / “Alíquota do ICMS” 
        /// <summary>
        /// Credit value written between vICMS and vICMSDeson. Keep that position when editing.
        /// </summary>
        public string vCred = string.Empty; // O... Valor do Crédito outorgado/Presumido      Valor do Crédito Outorgado/ Presumido relativo à Prestação, quando a prestação corresponder a hipóteses previstas na legislação. 
        public string vICMSDeson = string.Empty; // O... Valor do ICMS desonerado      Empresas optantes do SIMPLES que possuem Redução de BC e devem informar o valor do ICMS desonerado para fins de informação do tomador.
        public string cBenef = string.Empty; // O... CST    ; 20 - cClassTrib que determina a alíquota zero de ICMS para a subcontratação” / C / 8

        #endregion
    }

    /// <summary>
    /// Same shape as ICMS90 but with OutraUF-suffixed element names. Values cannot be copied
    /// between the two by element name.
    /// </summary>
    public class CTeOS_400_infCTe_imp_ICMS_ICMSOutraUF_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Written as the first child of ICMSOutraUF.
        /// </summary>
        public string CST = string.Empty; // R... CST ; 90 - ICMS outros, Valores válidos 
        public string pRedBCOutraUF = string.Empty; // O... Percentual da Redução de BC / N 2 3v2 / - / “Percentual da Redução de BC” 
        public string vBCOutraUF = string.Empty; // O... Valor da BC do ICMS / N 2 9v2 // 
        public string pICMSOutraUF = string.Empty; // O... Alíquota do ICMS / N 4 2v2 / - / “Alíquota do ICMS” 
        public string vICMSOutraUF = string.Empty; // O... Valor do ICMS / N 4 2v2 / - / “Alíquota do ICMS”         
        public string vICMSDeson = string.Empty; // O... Valor do ICMS desonerado     Empresas optantes do SIMPLES que possuem redução de BC devem informar o valor do ICMS desoneradosobre a redução de BC neste campo, para fins de informação do tomador.
        public string cBenef = string.Empty; // O... CST    ; 20 - cClassTrib que determina a alíquota zero de ICMS para a subcontratação” / C / 8

        #endregion
    }

    /// <summary>
    /// Simples Nacional group with only the code and the indicator.
    /// </summary>
    public class CTeOS_400_infCTe_imp_ICMS_ICMSSN_VO : XmlDataBaseClass
    {
        #region Private Fields

        public string CST = string.Empty; // R... CST ; 90 - ICMS outros, Valores válidos  
        /// <summary>
        /// One-digit indicator kept as text.
        /// </summary>
        public string indSN = string.Empty; // R... Indica se o contribuinte é Simples Nacional / N 1 1/1 

        #endregion
    }

    /// <summary>
    /// Written inside ICMS only when gICMSPrevistoPagtoAntecip is set to non-null.
    /// </summary>
    public class CTeOSICMSPrevistoPagtoAntecip400VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Per its note, fifteen positions with thirteen integer and two decimal digits.
        /// </summary>
        public string vICMSPrevisto = string.Empty; // R... Valor Total do ICMS Previtso a ser devido pelo prestador / N 15 13,2

        #endregion
    }

    /// <summary>
    /// Interstate ICMS split at the destination state. It is only written when ICMSUFFim in imp is
    /// non-null.
    /// </summary>
    public class CTeOS_400_infCTe_imp_ICMSUFFim_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Field order sets the sequence of the eight children of ICMSUFFim.
        /// </summary>
        public string vBCUFFim = string.Empty; // R... Valor da BC do ICMS na UF de término da prestação
        /// <summary>
        /// FCP rate, optional. It is declared before the destination rate, so it serializes second.
        /// </summary>
        public string pFCPUFFim = string.Empty; // O... Percentual do ICMS relativo ao Fundo de Combate à Pobreza (FCP) na UF de término da prestação 
        public string pICMSUFFim = string.Empty; // R... Alíquota interna da UF de término da prestação
        public string pICMSInter = string.Empty; // R... Alíquota interestadual das UF envolvidas
        /// <summary>
        /// Provisional share percentage. It is stored as text; this class does not apply it to the
        /// values below.
        /// </summary>
        public string pICMSInterPart = string.Empty; // R... Percentual provisório de partilha do ICMS Interestadual 
        public string vFCPUFFim = string.Empty; // O... Valor do ICMS relativo ao Fundo de Combate à Pobreza (FCP) da UF de término da prestação 
        /// <summary>
        /// The destination and origin shares are written separately, in this order.
        /// </summary>
        public string vICMSUFFim = string.Empty; // R... Valor do ICMS de partilha para a UF de término da prestação          
        public string vICMSUFIni = string.Empty; // R ... Valor do ICMS de partilha para a UF de início da prestação

        #endregion
    }

    /// <summary>
    /// Federal tax amounts, written only when infTribFed is non-null.
    /// </summary>
    public class CTeOS_400_infCTe_imp_infTribFed_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// PIS and COFINS are required and come first. The optional withholdings follow.
        /// </summary>
        public string vPIS = string.Empty; // R... Valor do PIS / N 1-13 
        public string vCOFINS = string.Empty; // R... Valor da COFINS / N 1-13
        public string vIR = string.Empty; // O... Valor total do IR retido / N 1-13 /   
        public string vINSS = string.Empty; // O... Valor total do INSS retido / N 1-13 /   
        /// <summary>
        /// Written last in infTribFed.
        /// </summary>
        public string vCSLL = string.Empty; // O... Valor da Contribuição Social sob o Lucro Líquido / N 1-13 /

        #endregion
    }

    /// <summary>
    /// <para>Informações dos Tributos de IBS, CBS e IS</para>
    /// </summary>
    public class CTeIBSCBS400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Group references are declared before the codes, so they serialize ahead of CST and
        /// cClassTrib, and a null group is left out.
        /// </summary>
        public CTegIBSCBS400VO gIBSCBS = null;
        /// <summary>
        /// Credit reversal group, omitted when null.
        /// </summary>
        public CTegEstornoCred400VO gEstornoCred = null;
        /// <summary>
        /// Kept as text from the referenced table.
        /// </summary>
        public string CST = string.Empty; // U... CST ; CST Tabela Referência
        public string cClassTrib = string.Empty; // U... cClassTrib ; Tabela referência dinâmica
        /// <summary>
        /// Optional indicator. It is emitted empty when unset.
        /// </summary>
        public string indDoacao = string.Empty; // O... Indicador de operação com Doação

        #endregion
    }

    /// <summary>
    /// Informações relativas ao estorno de crédito IBS/CBS
    /// </summary>
    public class CTegEstornoCred400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Stored as text with no computation in this class.
        /// </summary>
        public string vIBSEstCred = string.Empty; // O... Valor do estorno do crédito do IBS, em caso de insumos, aquisições de propriedades após a saída definitiva de bens ou serviços, administradoras de bens imóveis ou vendedoras que não recebem a integralidade do valor do IBS
        public string vCBSEstCred = string.Empty; // O... Valor do estorno do crédito da CBS, em caso de insumos, aquisições de propriedades após a saída definitiva de bens ou serviços, administradoras de bens imóveis ou vendedoras que não recebem a integralidade do valor do CBS

        #endregion
    }

    /// <summary>
    /// Informações do IBS
    /// </summary>
    public class CTegIBSCBS400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// The three tax sub-groups are written in this order, followed by the regime groups. Each
        /// is left out while null.
        /// </summary>
        public CTegIBSUF400VO gIBSUF = null;
        public CTegIBSMun400VO gIBSMun = null;
        public CTegCBS400VO gCBS = null;
        public CTegTribRegular400VO gTribRegular = null;
        public CTegTribCompraGov400VO gTribCompraGov = null;
        /// <summary>
        /// Base shared by IBS and CBS, written after the nested groups.
        /// </summary>
        public string vBC = string.Empty; // R... Base de Cálculo do IBS/CBS
        /// <summary>
        /// Total IBS. This class does not sum gIBSUF and gIBSMun into it.
        /// </summary>
        public string vIBS = string.Empty; // R... Valor do IBS

        #endregion
    }

    /// <summary>
    /// Grupo de Informações do IBS Estadual
    /// </summary>
    public class CTegIBSUF400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Deferral, return and reduction groups are all optional and are left out while null.
        /// </summary>
        public CTegIBSUFgDif400VO gDif = null;
        public CTegDevTrib400VO gDevTrib = null;
        public CTegRed400VO gRed = null;
        /// <summary>
        /// Rate and value are written after the optional groups.
        /// </summary>
        public string pIBSUF = string.Empty; // R... Aliquota do IBS Estadual
        public string vIBSUF = string.Empty; // R... Valor do IBS Estadual

        #endregion
    }

    /// <summary>
    /// <para>pDif(R)</para>
    /// <para>Aliquota do Diferimento</para>
    /// <para>Tipo:N</para>
    /// <para>Tam:1-5</para>
    /// <para>--</para>
    /// <para>vDif(R)</para>
    /// <para>Valor do Diferimento</para>
    /// <para>Tipo:N13V2</para>
    /// <para>1-15</para>
    /// </summary>
    public class CTegIBSUFgDif400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Rate as text. Its size is given in the class summary above.
        /// </summary>
        public string pDif = string.Empty; // R... Aliquota do Diferimento
        /// <summary>
        /// Deferred amount as text.
        /// </summary>
        public string vDif = string.Empty; // R... Valor do Diferimento

        #endregion
    }

    /// <summary>
    /// <para>Informações da devolução de tributos, IBS e CBS</para>
    /// </summary>
    public class CTegDevTrib400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Written before the percentage, in declaration order.
        /// </summary>
        public string vDevTrib = string.Empty; // R... Valor do Imposto e Devido a Titulaidade da Operação
        public string pDevTrib = string.Empty; // R... Percentual de Devolução de Tributo

        #endregion
    }

    /// <summary>
    /// <para>Informações da redução de aliquotas</para>
    /// </summary>
    public class CTegRed400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Optional reduction percentage. When it is set, pAliqEfet holds the resulting effective
        /// rate, which is supplied rather than computed here.
        /// </summary>
        public string pRedAliq = string.Empty; // O... Percentual de Redução de Aliquota
        /// <summary>
        /// Required even when no reduction percentage is given.
        /// </summary>
        public string pAliqEfet = string.Empty; // R... Aliquota efetiva a ser utilizada no cálculo do tributo IBS ou CBS

        #endregion
    }

    /// <summary>
    /// Municipal IBS group, the same shape as gIBSUF but with a municipal-specific deferral type.
    /// </summary>
    public class CTegIBSMun400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// <para>Informaçoes do Diferimento</para>
        /// </summary>
        public CTegIBSMungDif400VO gDif = null;

        /// <summary>
        /// <para>Informações da Devolução de Tributos, IBS e CBS</para>
        /// </summary>
        public CTegDevTrib400VO gDevTrib = null;

        /// <summary>
        /// Shares the reduction type with the state and CBS groups.
        /// </summary>
        public CTegRed400VO gRed = null;

        /// <summary>
        /// Municipal rate and value, written after the optional groups.
        /// </summary>
        public string pIBSMun = string.Empty; // R... Aliquota do IBS Municipal
        public string vIBSMun = string.Empty; // R... Valor do IBS Municipal

        #endregion
    }

    /// <summary>
    /// <para>Informações do Diferimento</para>
    /// </summary>
    public class CTegIBSMungDif400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// The same fields as the state deferral, in a separate type.
        /// </summary>
        public string pDif = string.Empty; // R... Aliquota do Diferimento
        public string vDif = string.Empty; // R... Valor do Diferimento

        #endregion
    }

    /// <summary>
    /// <para>Informações da CBS</para>
    /// </summary>
    public class CTegCBS400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// <para>Informações do Diferimento</para>
        /// </summary>
        public CTegCBSgDif400VO gDif = null;

        /// <summary>
        /// <para>Informações da Devolução de Tributos, IBS e CBS</para>
        /// </summary>
        public CTegDevTrib400VO gDevTrib = null;

        /// <summary>
        /// Shared reduction type. It is omitted when null.
        /// </summary>
        public CTegRed400VO gRed = null;
        /// <summary>
        /// Manaus free-zone group, written after gRed.
        /// </summary>
        public CTegCBSgALCZFMCBS400VO gALCZFMCBS = null;

        /// <summary>
        /// Rate and value, written after the four optional groups.
        /// </summary>
        public string pCBS = string.Empty; // R... Aliquota do CBS
        public string vCBS = string.Empty; // R... Valor do CBS

        #endregion
    }

    /// <summary>
    /// <para>Informações do Diferimento (Opcional)</para>
    /// </summary>
    /// <remarks>
    /// Condiciona Preenchimento a venda diferida do Bem/Serviço.
    /// Neste caso, deve ser preenchida a Alíquota normal do Imposto e a alíquota de diferimento e o valor do diferimento obtido no cálculo (a diferença entre o valor do diferimento e o valor do imposto deve determinar o valor que compõe os totais do documento)
    /// </remarks>
    public class CTegCBSgDif400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// The remark above explains how these combine with the regular rate. For example, a tax of
        /// 100.00 with a deferral of 40.00 leaves 60.00 in the document totals.
        /// </summary>
        public string pDif = string.Empty; // R... Aliquota do Diferimento
        public string vDif = string.Empty; // R... Valor do Diferimento

        #endregion
    }

    public class CTegCBSgALCZFMCBS400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Effective rate, stored as text.
        /// </summary>
        public string pAliqEfetRegCBS = string.Empty; // R... Aliquota efetiva de CBS de zona franca de manaus
        /// <summary>
        /// Value stored as text.
        /// </summary>
        public string vTribRegCBS = string.Empty; // R... Valor trib cBS zona franca manaus
        #endregion
    }

    /// <summary>
    /// <para>Tributação pelo regime regular</para>
    /// </summary>
    public class CTegTribRegular400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// Regular-regime code, kept separate from the top-level CST.
        /// </summary>
        public string CSTReg = string.Empty; // R... Código da situação tributária do IBS e da CBS
        public string cClassTribReg = string.Empty; // R... Código da Classificação Tributária do IBS e da CBS
        /// <summary>
        /// The state, municipal and CBS rate-and-value pairs are each written in this order.
        /// </summary>
        public string pAliqEfetRegIBSUF = string.Empty; // R... Percentual de Aliquota efetiva do IBS Estadual em regime regular
        public string vTribRegIBSUF = string.Empty; // R... Valor do imposto do IBS Estadual em regime regular
        public string pAliqEfetRegIBSMun = string.Empty; // R... Percenutal de aliquota efetiva do IBS Municipal em regime regular
        public string vTribRegIBSMun = string.Empty; // R... Valor do imposto do IBS Muncipal em regime regular
        public string pAliqEfetRegCBS = string.Empty; // R... Percentual de aliquota efetiva em CBS em regiem regular
        public string vTribRegCBS = string.Empty; // R... Valor do imposto do CBS em regime regular

        #endregion
    }

    /// <summary>
    /// <para>Informações do tributo em Compra Governamental</para>
    /// </summary>
    public class CTegTribCompraGov400VO : XmlDataBaseClass
    {
        #region Public Fields

        /// <summary>
        /// The government-purchase rates and values follow the same state, municipal and CBS order
        /// as gTribRegular.
        /// </summary>
        public string pAliqIBSUF = string.Empty; // R... Percentual de aliquota de IBS devida estadual
        public string vTribIBSUF = string.Empty; // R... Valor do tributo IBS estadual
        public string pAliqIBSMun = string.Empty; // R... Percentual de aliquota de IBS devida municipal
        public string vTribIBSMun = string.Empty; // R... Valor do tributo do IBS municipal
        public string pAliqCBS = string.Empty; // R... Percentual de aliquota do CBS devida
        public string vTribCBS = string.Empty; // R... Valor do tributo CBS

        #endregion
    }
}
