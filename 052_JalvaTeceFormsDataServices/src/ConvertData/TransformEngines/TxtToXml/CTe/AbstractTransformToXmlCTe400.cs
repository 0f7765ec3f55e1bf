/*
 * Publishes a table of mostly five-digit string codes as public static readonly fields, named
 * after CTe document groups, and has a constructor that only forwards its data string unchanged to
 * the AbstractTransformToXml base. The codes nest by digit position: a group takes a round value
 * such as 14000, and its children fill the lower digits, as 14450 and 14460 do. Because the fields
 * are static, any code can read them without an instance. The trailing ConhecimentoCanc,
 * ConhecimentoInut, ConhecimentoAjuste and NotaDFe fields reuse values from the main table, so a
 * value alone cannot tell those fields apart.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe
{
    /// <summary>
    /// Defines the <see cref="AbstractTransformToXmlCTe400" />
    /// </summary>
    public class AbstractTransformToXmlCTe400 : AbstractTransformToXml
    {
        /// <summary>
        /// The fields are static readonly rather than const, so C# will not accept them as case
        /// labels in a switch; matching has to use equality tests or when clauses. "00000" is also
        /// the value of ConhecimentoCanc, ConhecimentoInut and ConhecimentoCanInu.
        /// </summary>
        public static readonly string CTe = "00000";

        /// <summary>
        /// Besides "00000", this is the only value in the class that begins with four zeros.
        /// </summary>
        public static readonly string CTeIdLote = "00001";
        
        /// <summary>
        /// The values "10000" and "11000" used here and by InfCTe are reused by
        /// ConhecimentoAjusteChave and ConhecimentoAjusteIntegrarStatusFinal.
        /// </summary>
        public static readonly string Conhecimento = "10000";

        public static readonly string InfCTe = "11000";

        /// <summary>
        /// Children of ConhecimentoIde take the 111xx slots: Toma3 at 11110 and Toma4 at 11120,
        /// with Toma4's EnderToma one step below it at 11121, so the last digit marks a grandchild.
        /// </summary>
        public static readonly string ConhecimentoIde = "11100";

        public static readonly string ConhecimentoIdeToma3 = "11110";
        
        public static readonly string ConhecimentoIdeToma4 = "11120";
        
        public static readonly string ConhecimentoIdeToma4EnderToma = "11121";

        /// <summary>
        /// The 112xx block holds Contingency at 11200, CompraGov at 11210 with RefDFeAnt at 11211,
        /// and ChPagAnt at 11220.
        /// </summary>
        public static readonly string ConhecimentoIdeContingency = "11200";
        
        public static readonly string ConhecimentoIdeCompraGov = "11210";
        
        public static readonly string ConhecimentoIdeCompraGovRefDFeAnt = "11211";
        
        public static readonly string ConhecimentoIdeChPagAnt = "11220";

        public static readonly string ConhecimentoCompl = "11300";

        public static readonly string ConhecimentoComplFluxo = "11310";

        public static readonly string ConhecimentoComplFluxoPass = "11311";
        
        public static readonly string ConhecimentoComplEntrega = "11320";

        /// <summary>
        /// The Entrega variants are split by the last digit. SemData, ComData and NoPeriodo use 1
        /// to 3, and SemHora, ComHora and NoInter use 7 to 9, so 11324 to 11326 are unassigned.
        /// </summary>
        public static readonly string ConhecimentoComplEntregaSemData = "11321";

        public static readonly string ConhecimentoComplEntregaComData = "11322";

        public static readonly string ConhecimentoComplEntregaNoPeriodo = "11323";

        public static readonly string ConhecimentoComplEntregaSemHora = "11327";

        public static readonly string ConhecimentoComplEntregaComHora = "11328";

        public static readonly string ConhecimentoComplEntregaNoInter = "11329";

        public static readonly string ConhecimentoComplObsCont = "11340";

        public static readonly string ConhecimentoComplObsFisco = "11350";

        /// <summary>
        /// Each party gets a hundreds slot in 12xxx, with its address ten above it: Emit
        /// 12000/12010, Rem 12100/12110, Exped 12200/12210, Receb 12300/12310 and Dest 12400/12410.
        /// </summary>
        public static readonly string ConhecimentoEmit = "12000";

        public static readonly string ConhecimentoEmitEnderEmit = "12010";

        public static readonly string ConhecimentoRem = "12100";

        public static readonly string ConhecimentoRemEnderRem = "12110";

        public static readonly string ConhecimentoExped = "12200";

        public static readonly string ConhecimentoEnderExped = "12210";

        public static readonly string ConhecimentoReceb = "12300";
        
        public static readonly string ConhecimentoEnderReceb = "12310";
        
        public static readonly string ConhecimentoDest = "12400";

        public static readonly string ConhecimentoDestEnderDest = "12410";

        public static readonly string ConhecimentoVPrest = "13000";

        /// <summary>
        /// VPrestComp is 13110; no 131xx parent code exists in this class.
        /// </summary>
        public static readonly string ConhecimentoVPrestComp = "13110";

        public static readonly string ConhecimentoImp = "14000";

        /// <summary>
        /// For these ICMS codes, the last two digits repeat the number in the name: ICMS00 is
        /// 14100, ICMS20 is 14120, ICMS45 is 14145, ICMS60 is 14160 and ICMS90 is 14190.
        /// </summary>
        public static readonly string ConhecimentoImpICMS00 = "14100";

        public static readonly string ConhecimentoImpICMS20 = "14120";

        public static readonly string ConhecimentoImpICMS45 = "14145";

        public static readonly string ConhecimentoImpICMS60 = "14160";

        public static readonly string ConhecimentoImpICMS90 = "14190";

        /// <summary>
        /// The ICMS codes without a number in the name continue above 14190 in steps of ten:
        /// OutraUF 14200, SN 14210 and PrevistoPagtoAntecip 14220.
        /// </summary>
        public static readonly string ConhecimentoImpICMSOutraUF = "14200";

        public static readonly string ConhecimentoImpICMSSN = "14210";

        public static readonly string ConhecimentoImpICMSPrevistoPagtoAntecip = "14220";

        public static readonly string ConhecimentoImpInfAdicFisco = "14300";

        /// <summary>
        /// VTotDFe takes 14305, five above InfAdicFisco, rather than a hundreds slot of its own.
        /// </summary>
        public static readonly string ConhecimentoImpVTotDFe = "14305";

        public static readonly string ConhecimentoImpICMSUFFim = "14400";

        /// <summary>
        /// IBSCBS at 14450 heads the codes running up to 14510, and GIBSCBS at 14460 gives its
        /// children even numbers.
        /// </summary>
        public static readonly string ConhecimentoImpIBSCBS = "14450";

        public static readonly string ConhecimentoImpGIBSCBS = "14460";

        /// <summary>
        /// gIBSUF (14462), gIBSMun (14470) and gCBS (14480) each place gDif, gDevTrib and gRed at
        /// +2, +4 and +6. For example, gIBSMun 14470 gives 14472, 14474 and 14476.
        /// </summary>
        public static readonly string ConhecimentoImpGIBSCBSgIBSUF = "14462";

        public static readonly string ConhecimentoImpGIBSCBSgIBSUFgDif = "14464";

        public static readonly string ConhecimentoImpGIBSCBSgIBSUFgDevTrib = "14466";

        public static readonly string ConhecimentoImpGIBSCBSgIBSUFgRed = "14468";

        public static readonly string ConhecimentoImpGIBSCBSgIBSMun = "14470";

        public static readonly string ConhecimentoImpGIBSCBSgIBSMungDif = "14472";

        public static readonly string ConhecimentoImpGIBSCBSgIBSMungDevTrib = "14474";

        public static readonly string ConhecimentoImpGIBSCBSgIBSMungRed = "14476";

        /// <summary>
        /// vIBS at 14478 sits between the gIBSMun and gCBS blocks.
        /// </summary>
        public static readonly string ConhecimentoImpGIBSCBSvIBS = "14478";

        public static readonly string ConhecimentoImpGIBSCBSgCBS = "14480";

        public static readonly string ConhecimentoImpGIBSCBSgCBSgDif = "14482";

        public static readonly string ConhecimentoImpGIBSCBSgCBSgDevTrib = "14484";

        public static readonly string ConhecimentoImpGIBSCBSgCBSgRed = "14486";

        /// <summary>
        /// gALCZFMCBS at 14488, which is +8 from gCBS, is the only fourth child in these blocks.
        /// </summary>
        public static readonly string ConhecimentoImpGIBSCBSgCBSgALCZFMCBS = "14488";

        public static readonly string ConhecimentoImpGIBSCBSgTribRegular = "14490";

        /// <summary>
        /// gTribCompraGov (14505) and gEstornoCred (14510) go past 14500 but stay below
        /// PgtoVincPgto at 14900.
        /// </summary>
        public static readonly string ConhecimentoImpGIBSCBSgTribCompraGov = "14505";

        public static readonly string ConhecimentoImpIBSCBSgEstornoCred = "14510";

        public static readonly string ConhecimentoPgtoVincPgto = "14900";

        /// <summary>
        /// The 15xxx range holds InfCTeNorm and its children: InfCarga in 151xx, InfDoc in 152xx,
        /// DocAnt in 153xx and InfModal at 15900.
        /// </summary>
        public static readonly string ConhecimentoInfCTeNorm = "15000";

        public static readonly string ConhecimentoInfCarga = "15100";

        public static readonly string ConhecimentoInfQ = "15110";

        public static readonly string ConhecimentoInfDoc = "15200";

        /// <summary>
        /// InfNF, InfNFe and InfOutros place their children at fixed offsets. These are +2
        /// InfUnidTransp, +4 its lacre, +6 InfUnidCarga under the transport unit, +8 that unit's
        /// lacre, +10 InfUnidCarga under the document and +12 its lacre. For InfNF this gives 15212
        /// through 15222.
        /// </summary>
        public static readonly string ConhecimentoInfDocInfNF = "15210";

        public static readonly string ConhecimentoInfDocInfNFInfUnidTransp = "15212";

        public static readonly string ConhecimentoInfDocInfNFInfUnidTranspLacUnidTransp = "15214";

        public static readonly string ConhecimentoInfDocInfNFInfUnidTranspInfUnidCarga = "15216";

        public static readonly string ConhecimentoInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCarga = "15218";

        public static readonly string ConhecimentoInfDocInfNFInfUnidCarga = "15220";

        public static readonly string ConhecimentoInfDocInfNFInfUnidCargaLacUnidCarga = "15222";

        /// <summary>
        /// The same offsets from 15240 give 15242 through 15252.
        /// </summary>
        public static readonly string ConhecimentoInfDocInfNFe = "15240";

        public static readonly string ConhecimentoInfDocInfNFeInfUnidTransp = "15242";

        public static readonly string ConhecimentoInfDocInfNFeInfUnidTranspLacUnidTransp = "15244";

        public static readonly string ConhecimentoInfDocInfNFeInfUnidTranspInfUnidCarga = "15246";

        public static readonly string ConhecimentoInfDocInfNFeInfUnidTranspInfUnidCargaLacUnidCarga = "15248";

        public static readonly string ConhecimentoInfDocInfNFeInfUnidCarga = "15250";

        public static readonly string ConhecimentoInfDocInfNFeInfUnidCargaLacUnidCarga = "15252";

        /// <summary>
        /// The same offsets from 15270 give 15272 through 15282.
        /// </summary>
        public static readonly string ConhecimentoInfDocInfOutros = "15270";

        public static readonly string ConhecimentoInfDocInfOutrosInfUnidTransp = "15272";

        public static readonly string ConhecimentoInfDocInfOutrosInfUnidTranspLacUnidTransp = "15274";

        public static readonly string ConhecimentoInfDocInfOutrosInfUnidTranspInfUnidCarga = "15276";

        public static readonly string ConhecimentoInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCarga = "15278";

        public static readonly string ConhecimentoInfDocInfOutrosInfUnidCarga = "15280";

        public static readonly string ConhecimentoInfDocInfOutrosInfUnidCargaLacUnidCarga = "15282";

        /// <summary>
        /// InfDCe takes 15290 and has no child codes here.
        /// </summary>
        public static readonly string ConhecimentoInfDocInfDCe = "15290";

        /// <summary>
        /// DocAnt nests three levels deep: EmiDocAnt 15310, IdDocAnt 15320, and then Pap 15321 and
        /// Ele 15322, told apart by the last digit.
        /// </summary>
        public static readonly string ConhecimentoDocAnt = "15300";

        public static readonly string ConhecimentoDocAntEmiDocAnt = "15310";

        public static readonly string ConhecimentoDocAntEmiDocAntIdDocAnt = "15320";

        public static readonly string ConhecimentoDocAntEmiDocAntIdDocAntPap = "15321";

        public static readonly string ConhecimentoDocAntEmiDocAntIdDocAntEle = "15322";

        public static readonly string ConhecimentoInfModal = "15900";

        /// <summary>
        /// Each transport mode heads its own thousands block: Rodo 16000, Aereo 17000, Aquav 18000,
        /// Ferrov 19000 and Duto 20000. Multimodal uses 20500 inside Duto's block.
        /// </summary>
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

        /// <summary>
        /// Under InfDoc at 18120, InfNF sits at +3 (18123) and InfNFe at +6 (18126).
        /// </summary>
        public static readonly string ConhecimentoAquavDetContInfDoc = "18120";

        public static readonly string ConhecimentoAquavDetContInfDocInfNF = "18123";

        public static readonly string ConhecimentoAquavDetContInfDocInfNFe = "18126";

        /// <summary>
        /// Ferrov nests four levels, one digit per level: 19000, TrafMut 19100, FerroEnv 19110 and
        /// EnderFerro 19111.
        /// </summary>
        public static readonly string ConhecimentoFerrov = "19000";

        public static readonly string ConhecimentoFerrovTrafMut = "19100";

        public static readonly string ConhecimentoFerrovFerroEnv = "19110";

        public static readonly string ConhecimentoFerrovFerroEnvEnderFerro = "19111";

        public static readonly string ConhecimentoDuto = "20000";

        public static readonly string ConhecimentoMultimodal = "20500";

        public static readonly string ConhecimentoMultimodalSeg = "20510";

        public static readonly string ConhecimentoVeicNovos = "22000";

        /// <summary>
        /// Cobr at 22050 sits inside the 22000 block of VeicNovos, and Fat and Dup take 22052 and
        /// 22056.
        /// </summary>
        public static readonly string ConhecimentoCobr = "22050";
        
        public static readonly string ConhecimentoCobrFat = "22052";
        
        public static readonly string ConhecimentoCobrDup = "22056";

        public static readonly string ConhecimentoInfCteSub = "22100";

        public static readonly string ConhecimentoInfGlobalizado = "22200";

        public static readonly string ConhecimentoInfServVinc = "22300";

        public static readonly string ConhecimentoInfServVincInfCTeMultimodal = "22310";

        public static readonly string ConhecimentoInfCTeComp = "23000";

        public static readonly string ConhecimentoAutXML = "25500";

        public static readonly string ConhecimentoInfRespTec = "26000";
        
        public static readonly string ConhecimentoQrCode = "30000";

        /// <summary>
        /// DadosAdic opens the 5xxxx range, with B2B entries in 501xx and print and control entries
        /// in 502xx.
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
        
        /// <summary>
        /// ResponsavelTecnico has no DadosAdic prefix in its name, yet its value 50295 falls in the
        /// DadosAdic 502xx run, just after BaseForm.
        /// </summary>
        public static readonly string ResponsavelTecnico = "50295";

        /// <summary>
        /// Documento heads 61xxx: Formulario 61100, CodigoBarra 61150 and Dados 61200.
        /// </summary>
        public static readonly string Documento = "61000";

        public static readonly string DocumentoFormulario = "61100";

        public static readonly string DocumentoCodigoBarra = "61150";

        public static readonly string DocumentoDados = "61200";

        /// <summary>
        /// From here the values restart low and repeat earlier codes. This field equals CTe, and
        /// "00010" is shared by CancInf, InutInf, DataSit and AbortChave.
        /// </summary>
        public static readonly string ConhecimentoCanc = "00000";

        public static readonly string ConhecimentoCancInf = "00010";

        /// <summary>
        /// This value has six characters, so as a string it equals none of the five-character codes
        /// in this class.
        /// </summary>
        public static readonly string ConhecimentoCancTempoLimite = "110000";

        public static readonly string ConhecimentoInut = "00000";

        public static readonly string ConhecimentoInutInf = "00010";

        public static readonly string ConhecimentoDataSit = "00010";

        public static readonly string ConhecimentoDataSitTpAmb = "00011";

        public static readonly string ConhecimentoCanInu = "00000";

        public static readonly string ConhecimentoAbortChave = "00010";

        public static readonly string ConhecimentoAjusteChave = "10000";

        public static readonly string ConhecimentoAjusteIntegrarStatusFinal = "11000";

        /// <summary>
        /// The NotaDFe codes have four characters, so as strings they never equal the
        /// five-character codes even where the digits look alike, as with "1000" and "10000".
        /// </summary>
        public static readonly string NotaDFeHeader = "0000";

        public static readonly string NotaDFeMiddle = "1000";

        public static readonly string NotaDFeDistNSU = "1100";

        public static readonly string NotaDFeConsNSU = "1200";

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractTransformToXmlCTe400"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="string"/></param>
        public AbstractTransformToXmlCTe400(string data) : base(data) { 
        
        }
    }
}
