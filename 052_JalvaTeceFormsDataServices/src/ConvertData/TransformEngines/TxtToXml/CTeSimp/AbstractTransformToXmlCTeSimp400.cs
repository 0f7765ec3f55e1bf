/*
 * Holds the record-type codes, as static string fields, that name each kind of line in a text
 * layout turned into XML, and passes the raw text unchanged to the base transformer. The codes
 * follow a numeric hierarchy in which a child usually extends its parent's leading digits, so
 * 15000, 15100, 15110 and 15111 nest as their names do. The values restart for several separate
 * groups further down, so the same string can name different records and is only unambiguous
 * within one group.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp
{
    /// <summary>
    /// Declares only a constructor and code fields; all parsing behaviour comes from
    /// AbstractTransformToXml, and other code can refer to these values by name instead of
    /// repeating the digit strings.
    /// </summary>
    public class AbstractTransformToXmlCTeSimp400 : AbstractTransformToXml
    {
        /// <summary>
        /// Forwards the input text to the base class as it is; no validation or extra state is
        /// added here.
        /// </summary>
        public AbstractTransformToXmlCTeSimp400(string data) : base(data)
        {
        }

        /// <summary>
        /// The fields are static readonly, not const, so they are set at run time and cannot appear
        /// directly as switch case labels; comparisons against them need equality checks.
        /// </summary>
        public static readonly string InfCTe = "00000";
        public static readonly string ConhecimentoIde = "10000";
        /// <summary>
        /// Codes in the 10000 block share the 10 prefix with ConhecimentoIde, and the third digit
        /// separates sibling groups; ConhecimentoIdeCompraGov is 10200, and its child
        /// ConhecimentoIdeCompraGovRefDFeAnt changes only the last digit to 10201.
        /// </summary>
        public static readonly string ConhecimentoIdeContingency = "10100";
        public static readonly string ConhecimentoIdeCompraGov = "10200";
        public static readonly string ConhecimentoIdeCompraGovRefDFeAnt = "10201";
        public static readonly string ConhecimentoIdeChPagAnt = "10210";
        public static readonly string ConhecimentoCompl = "11000";
        public static readonly string ConhecimentoComplFluxo = "11110";
        public static readonly string ConhecimentoComplFluxoPass = "11111";
        public static readonly string ConhecimentoComplObsCont = "11200";
        public static readonly string ConhecimentoComplObsFisco = "11300";
        public static readonly string ConhecimentoEmit = "12000";
        public static readonly string ConhecimentoEmitEnderEmit = "12010";
        public static readonly string ConhecimentoToma = "13000";
        public static readonly string ConhecimentoTomaEnderToma = "13010";
        public static readonly string ConhecimentoInfCarga = "14000";
        public static readonly string ConhecimentoInfQ = "14010";
        public static readonly string ConhecimentoDet = "15000";
        public static readonly string ConhecimentoDetComp = "15010";
        /// <summary>
        /// Sits under ConhecimentoDet (15000); its subgroups take the tens digit (15110, 15120) and
        /// their children the units digit (15111, 15121, 15122).
        /// </summary>
        public static readonly string ConhecimentoDetInfNFe = "15100";
        public static readonly string ConhecimentoDetInfNFeInfUnidCarga = "15110";
        public static readonly string ConhecimentoDetInfNFeInfUnidCargaLacUnidCarga = "15111";
        public static readonly string ConhecimentoDetInfNFeInfUnidTransp = "15120";
        public static readonly string ConhecimentoDetInfNFeInfUnidTranspLacUnidTransp = "15121";
        public static readonly string ConhecimentoDetInfNFeInfUnidTranspInfUnidCarga = "15122";
        /// <summary>
        /// At this depth the digits no longer show nesting: 15123 is named as a child of 15122, yet
        /// the two differ only in the last digit, so the name, not the number, shows the parent.
        /// </summary>
        public static readonly string ConhecimentoDetInfNFeInfUnidTranspInfUnidCargaLacUnidCarga = "15123";
        public static readonly string ConhecimentoDetInfDocAnt = "15200";
        public static readonly string ConhecimentoDetInfDocAntInfNFeTranspParcial = "15210";
        /// <summary>
        /// Lies numerically inside the 15000 block although its name does not extend
        /// ConhecimentoDet.
        /// </summary>
        public static readonly string ConhecimentoInfModal = "15900";
        public static readonly string ConhecimentoRodo = "16000";
        public static readonly string ConhecimentoRodoOcc = "16200";
        public static readonly string ConhecimentoRodoEmiOcc = "16210";
        public static readonly string ConhecimentoAereo = "17000";
        public static readonly string ConhecimentoAereoNatCarga = "17100";
        public static readonly string ConhecimentoAereoNatCargaCInfManu = "17110";
        public static readonly string ConhecimentoAereoTarifa = "17200";
        public static readonly string ConhecimentoAereoPeri = "17300";
        public static readonly string ConhecimentoAereoPeriInfTotAP = "17310";
        public static readonly string ConhecimentoAquav = "18000";
        public static readonly string ConhecimentoAquavBalsa = "18050";
        public static readonly string ConhecimentoAquavDetCont = "18100";
        public static readonly string ConhecimentoAquavDetContLacre = "18110";
        public static readonly string ConhecimentoAquavDetContInfDoc = "18120";
        public static readonly string ConhecimentoAquavDetContInfDocInfNF = "18123";
        public static readonly string ConhecimentoAquavDetContInfDocInfNFe = "18126";
        public static readonly string ConhecimentoCobr = "19000";
        public static readonly string ConhecimentoCobrFat = "19010";
        public static readonly string ConhecimentoCobrDup = "19020";
        public static readonly string ConhecimentoinfCteSub = "20000";
        public static readonly string ConhecimentoImp = "21000";
        public static readonly string ConhecimentoImpICMS00 = "21100";
        public static readonly string ConhecimentoImpICMS20 = "21200";
        public static readonly string ConhecimentoImpICMS45 = "21300";
        public static readonly string ConhecimentoImpICMS60 = "21400";
        public static readonly string ConhecimentoImpICMS90 = "21500";
        public static readonly string ConhecimentoImpICMSOutraUF = "21600";
        public static readonly string ConhecimentoImpICMSSN = "21700";
        public static readonly string ConhecimentoImpICMSUFFim = "21800";
        /// <summary>
        /// The IBSCBS codes fill 21900 to 21990 above the ICMS codes; subgroups take the tens digit
        /// (21920, 21930, 21940) and their children the units digit, for example 21922, 21926 and
        /// 21928 under 21920.
        /// </summary>
        public static readonly string ConhecimentoImpIBSCBS = "21900";
        public static readonly string ConhecimentoImpGIBSCBS = "21910";
        public static readonly string ConhecimentoImpGIBSCBSgIBSUF = "21920";
        public static readonly string ConhecimentoImpGIBSCBSgIBSUFgDif = "21922";
        public static readonly string ConhecimentoImpGIBSCBSgIBSUFgDevTrib = "21926";
        public static readonly string ConhecimentoImpGIBSCBSgIBSUFgRed = "21928";
        public static readonly string ConhecimentoImpGIBSCBSgIBSMun = "21930";
        public static readonly string ConhecimentoImpGIBSCBSgIBSMungDif = "21932";
        public static readonly string ConhecimentoImpGIBSCBSgIBSMungDevTrib = "21936";
        public static readonly string ConhecimentoImpGIBSCBSgIBSMungRed = "21938";
        /// <summary>
        /// Takes 21939 inside the 2193x range of the gIBSMun subgroup, although its name places it
        /// directly under ConhecimentoImpGIBSCBS.
        /// </summary>
        public static readonly string ConhecimentoImpGIBSCBSvIBS = "21939";
        public static readonly string ConhecimentoImpGIBSCBSgCBS = "21940";
        public static readonly string ConhecimentoImpGIBSCBSgCBSgDif = "21942";
        public static readonly string ConhecimentoImpGIBSCBSgCBSgDevTrib = "21946";
        public static readonly string ConhecimentoImpGIBSCBSgCBSgRed = "21948";
        public static readonly string ConhecimentoImpGIBSCBSgCBSgALCZFMCBS = "21949";
        public static readonly string ConhecimentoImpGIBSCBSgTribRegular = "21950";
        public static readonly string ConhecimentoImpGIBSCBSgTribCompraGov = "21985";
        public static readonly string ConhecimentoImpIBSCBSgEstornoCred = "21990";
        /// <summary>
        /// Lies inside the 21xxx block although its name does not extend ConhecimentoImp.
        /// </summary>
        public static readonly string ConhecimentoPgtoVincPgto = "21995";
        public static readonly string ConhecimentoTotal = "22000";
        public static readonly string ConhecimentoAutXML = "23000";
        public static readonly string ConhecimentoInfRespTec = "24000";
        public static readonly string ConhecimentoQrCode = "30000";
        /// <summary>
        /// From 50000 the codes belong to the DadosAdic group; ResponsavelTecnico (50295) falls in
        /// this range without the DadosAdic prefix in its name.
        /// </summary>
        public static readonly string DadosAdic = "50000";
        public static readonly string DadosAdicB2B = "50100";
        public static readonly string DadosAdicB2BFileType = "50110";
        public static readonly string DadosAdicB2BDirectory = "50150";
        public static readonly string DadosAdicB2BPDFDirectory = "50160";
        public static readonly string DadosAdicObs = "50200";
        public static readonly string DadosAdicCodigoBarra = "50210";
        public static readonly string DadosAdicErpControl = "50240";
        public static readonly string DadosAdicPrinterKey = "50250";
        public static readonly string DadosAdicContingencyPrinterKey = "50260";
        public static readonly string DadosAdicNaoImprimirDocumento = "50270";
        public static readonly string DadosAdicBloquearImpressao = "50271";
        public static readonly string DadosAdicEPrintServerAddress = "50280";
        public static readonly string DadosAdicBaseForm = "50290";
        public static readonly string ResponsavelTecnico = "50295";
        /// <summary>
        /// Documento codes start a separate 61xxx block with the same parent-child digit pattern.
        /// </summary>
        public static readonly string Documento = "61000";
        public static readonly string DocumentoFormulario = "61100";
        public static readonly string DocumentoCodigoBarra = "61150";
        public static readonly string DocumentoDados = "61200";
        /// <summary>
        /// The values restart here for other groups. InfCTe, ConhecimentoCanc, ConhecimentoInut and
        /// ConhecimentoCanInu all hold 00000, and ConhecimentoCancInf, ConhecimentoInutInf,
        /// ConhecimentoDataSit and ConhecimentoAbortChave all hold 00010, so a lookup by value
        /// cannot tell these fields apart.
        /// </summary>
        public static readonly string ConhecimentoCanc = "00000";
        public static readonly string ConhecimentoCancInf = "00010";
        /// <summary>
        /// Holds six digits where its neighbours hold five, so a comparison with it matches only
        /// the full six-character value.
        /// </summary>
        public static readonly string ConhecimentoCancTempoLimite = "110000";
        public static readonly string ConhecimentoInut = "00000";
        public static readonly string ConhecimentoInutInf = "00010";
        /// <summary>
        /// ConhecimentoDataSitTpAmb extends this code by one digit, 00010 to 00011, following the
        /// usual child pattern.
        /// </summary>
        public static readonly string ConhecimentoDataSit = "00010";
        public static readonly string ConhecimentoDataSitTpAmb = "00011";
        public static readonly string ConhecimentoCanInu = "00000";
        public static readonly string ConhecimentoAbortChave = "00010";
        /// <summary>
        /// Reuses 10000 and 11000, the same strings as ConhecimentoIde and ConhecimentoCompl, so
        /// these pairs are equal by value.
        /// </summary>
        public static readonly string ConhecimentoAjusteChave = "10000";
        public static readonly string ConhecimentoAjusteIntegrarStatusFinal = "11000";
        /// <summary>
        /// The NotaDFe codes use four digits but keep the parent-child pattern: 1100 and 1200 sit
        /// under 1000.
        /// </summary>
        public static readonly string NotaDFeHeader = "0000";
        public static readonly string NotaDFeMiddle = "1000";
        public static readonly string NotaDFeDistNSU = "1100";
        public static readonly string NotaDFeConsNSU = "1200";
    }
}
