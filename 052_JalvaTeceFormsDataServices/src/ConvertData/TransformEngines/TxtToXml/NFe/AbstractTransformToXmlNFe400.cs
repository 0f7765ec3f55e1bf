/*
 * Holds numeric code strings as public static readonly fields, split into regions by document
 * kind: the Nota invoice itself, then Cancelamento, Inutilização, internal processing, Ajuste,
 * DFe, Boletos, Recopi and EnvRegistro. Apart from these fields, the class has only a constructor
 * that passes the input text to AbstractTransformToXml. Within a region, a child group's code
 * usually keeps its parent's leading digits and changes the later ones, as with 2100 followed by
 * 2110 to 2195. The same text recurs across regions (0000, 1000, 2000, 20000 and others), so a
 * value alone does not tell which field it came from.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe
{
    /// <summary>
    /// Because the codes are static readonly rather than const, they are not compile-time
    /// constants: they cannot be used as switch case labels or constant patterns, so any matching
    /// against them has to use equality comparisons such as == or string.Equals.
    /// </summary>
    public class AbstractTransformToXmlNFe400 : AbstractTransformToXml
    {
        #region Nota
        /// <summary>
        /// Four-digit codes in this region are grouped by first digit: 2xxx for identification,
        /// issuer, recipient and related groups, 3xxx for items, 4xxx for totals, 5xxx for
        /// transport, and 6xxx for billing and payment, with 7xxx to 9xxx after them.
        /// </summary>
        public static readonly string NFe = "0000";
        public static readonly string Lote = "1000";
        public static readonly string Nota = "2000";

        /// <summary>
        /// NotaIde 2100 is followed by codes 2110 to 2195 that keep its leading "21";
        /// CompraGovrefDFeAnt 2191 nests one level deeper under CompraGov 2190 by changing only the
        /// last digit.
        /// </summary>
        public static readonly string NotaIde = "2100";
        public static readonly string NotaIdeRefNFe = "2110";
        public static readonly string NotaIdeRefNF = "2120";
        public static readonly string NotaIdeRefNFP = "2130";
        public static readonly string NotaIdeRefCTe = "2140";
        public static readonly string NotaIdeRefECF = "2150";
        public static readonly string NotaIdeRefNFeSig = "2160";
        public static readonly string NotaIdeContingency = "2180";
        public static readonly string NotaIdeCompraGov = "2190";
        public static readonly string NotaIdeCompraGovrefDFeAnt = "2191";
        public static readonly string NotaIdegPagAntecipado = "2195";
        /// <summary>
        /// The issuer pair 2200 and 2210 sets the pattern that NotaDest 2300 and NotaDestEndereco
        /// 2310 repeat: a group code ending in 00 and its address code ending in 10.
        /// </summary>
        public static readonly string NotaEmit = "2200";
        public static readonly string NotaEmitEndereco = "2210";
        public static readonly string NotaAvulsa = "2250";
        /// <summary>
        /// AutXML is declared among the 22xx and 23xx codes, but its value 2550 sorts after
        /// NotaEntrega 2500, not after NotaAvulsa 2250.
        /// </summary>
        public static readonly string AutXML = "2550";
        public static readonly string NotaDest = "2300";
        public static readonly string NotaDestEndereco = "2310";
        public static readonly string NotaRetirada = "2400";
        public static readonly string NotaEntrega = "2500";

        /// <summary>
        /// NotaDet 3000 opens the item range; 3001 to 3050 hold the item subgroups, and the tax
        /// codes begin at 3090.
        /// </summary>
        public static readonly string NotaDet = "3000";
        public static readonly string NotaDetDI = "3001";
        public static readonly string NotaDetDIAdi = "3002";
        public static readonly string NotaDetExport = "3005";
        public static readonly string NotaExportInd = "3007";
        public static readonly string NotaRastro = "3008";
        public static readonly string NotaDetVeiculo = "3010";
        public static readonly string NotaDetMedicamento = "3020";
        public static readonly string NotaDetArmamento = "3030";
        public static readonly string NotaDetCombustivel = "3040";
        public static readonly string NotaDetCombustivelCide = "3041";
        public static readonly string NotaDetCombustivelEncerrante = "3042";
        public static readonly string NotaDetCombustivelOrigComb = "3043";
        public static readonly string NotaDetProdNRecopi = "3050";
        /// <summary>
        /// NotaDetKind is the one-character string "3". It is the first digit of every code from
        /// NotaDet 3000 to NotaDFeReferenciado 3800, and also of NotaTotal 3990. The short strings
        /// "32", "33", "5" and "6" further down follow the same idea.
        /// </summary>
        public static readonly string NotaDetKind = "3";
        /// <summary>
        /// The tax codes run from 3090 to 3569. The ICMS variants use 3100 to 3160 with gaps, as in
        /// 3100, 3101, 3103, 3105, 3106, so a neighbouring number may not exist.
        /// </summary>
        public static readonly string NotaDetImpostoVTotTrib = "3090";
        public static readonly string NotaDetImpostoICMS00 = "3100";
        public static readonly string NotaDetImpostoICMS02 = "3101";
        public static readonly string NotaDetImpostoICMS10 = "3103";
        public static readonly string NotaDetImpostoICMS15 = "3105";
        public static readonly string NotaDetImpostoICMS20 = "3106";
        public static readonly string NotaDetImpostoICMS30 = "3110";
        public static readonly string NotaDetImpostoICMS40 = "3113";
        public static readonly string NotaDetImpostoICMS51 = "3116";
        public static readonly string NotaDetImpostoICMS53 = "3118";
        public static readonly string NotaDetImpostoICMS60 = "3120";
        public static readonly string NotaDetImpostoICMS61 = "3121";
        public static readonly string NotaDetImpostoICMS70 = "3123";
        public static readonly string NotaDetImpostoICMS90 = "3126";
        public static readonly string NotaDetImpostoICMS90A = "3127";
        public static readonly string NotaDetImpostoICMS90B = "3128";
        public static readonly string NotaDetImpostoICMSPart = "3130";
        public static readonly string NotaDetImpostoICMSST = "3133";
        public static readonly string NotaDetImpostoICMSSN101 = "3136";
        public static readonly string NotaDetImpostoICMSSN102 = "3140";
        public static readonly string NotaDetImpostoICMSSN201 = "3143";
        public static readonly string NotaDetImpostoICMSSN202 = "3146";
        public static readonly string NotaDetImpostoICMSSN500 = "3150";
        public static readonly string NotaDetImpostoICMSSN900 = "3153";
        public static readonly string NotaDetImpostoICMSSN900A = "3154";
        public static readonly string NotaDetImpostoICMSSN900B = "3155";
        public static readonly string NotaDetImpostoICMSSN900C = "3156";
        public static readonly string NotaDetImpostoICMSPrevistoPagtoAntecip = "3160";

        /// <summary>
        /// IPI takes 3180 to 3190, and II 3195 and ISSQN 3197 fill the rest of the 31xx range
        /// before PIS starts at 3200.
        /// </summary>
        public static readonly string NotaDetImpostoIPI = "3180";
        public static readonly string NotaDetImpostoIPITribA = "3181";
        public static readonly string NotaDetImpostoIPITribB = "3182";
        public static readonly string NotaDetImpostoIPINT = "3190";
        public static readonly string NotaDetImpostoII = "3195";
        public static readonly string NotaDetImpostoISSQN = "3197";
        /// <summary>
        /// NotaDetImpostoPIS is the two-character "32", and every PIS code from 3200 to 3250 begins
        /// with it.
        /// </summary>
        public static readonly string NotaDetImpostoPIS = "32";
        public static readonly string NotaDetImpostoPISAliq = "3200";
        public static readonly string NotaDetImpostoPISQtde = "3210";
        public static readonly string NotaDetImpostoPISNT = "3220";
        public static readonly string NotaDetImpostoPISOutrA = "3230";
        public static readonly string NotaDetImpostoPISOutrB = "3231";
        public static readonly string NotaDetImpostoPISSTA = "3240";
        public static readonly string NotaDetImpostoPISSTB = "3250";
        /// <summary>
        /// NotaDetImpostoCOFINS is "33". Only 3300 to 3331 begin with it; the COFINSST codes 3400
        /// and 3401 begin with "34".
        /// </summary>
        public static readonly string NotaDetImpostoCOFINS = "33";
        public static readonly string NotaDetImpostoCOFINSAliq = "3300";
        public static readonly string NotaDetImpostoCOFINSQtde = "3310";
        public static readonly string NotaDetImpostoCOFINSNT = "3320";
        public static readonly string NotaDetImpostoCOFINSOutrA = "3330";
        public static readonly string NotaDetImpostoCOFINSOutrB = "3331";
        /// <summary>
        /// These two COFINSST codes share the "34" prefix with ICMSUFDest 3450, IS 3460 to 3462 and
        /// the IBSCBS codes 3466 to 3499, so a test on "33" does not reach them.
        /// </summary>
        public static readonly string NotaDetImpostoCOFINSSTA = "3400";
        public static readonly string NotaDetImpostoCOFINSSTB = "3401";
        public static readonly string NotaDetImpostoICMSUFDest = "3450";
        public static readonly string NotaDetImpostoIS = "3460";
        public static readonly string NotaDetImpostoISAliq = "3461";
        public static readonly string NotaDetImpostoISTrib = "3462";
        /// <summary>
        /// The IBSCBS block nests by suffix: 3466 is the group and 3467 its gIBSCBS part. 3468 is
        /// the UF part, with 3469 to 3471 under it. 3474 is the Mun part, with 3475 to 3477 under
        /// it. 3480 is the CBS part, with 3481 to 3484 under it.
        /// </summary>
        public static readonly string NotaDetImpostoIBSCBS = "3466";
        public static readonly string NotaDetImpostoIBSCBSgIBSCBS = "3467";
        public static readonly string NotaDetImpostogIBSCBSgIBSUF = "3468";
        public static readonly string NotaDetImpostogIBSCBSgIBSUFgDif = "3469";
        public static readonly string NotaDetImpostogIBSCBSgIBSUFgDevTrib = "3470";
        public static readonly string NotaDetImpostogIBSCBSgIBSUFgRed = "3471";
        public static readonly string NotaDetImpostogIBSCBSgIBSMun = "3474";
        public static readonly string NotaDetImpostogIBSCBSgIBSMungDif = "3475";
        public static readonly string NotaDetImpostogIBSCBSgIBSMungDevTrib = "3476";
        public static readonly string NotaDetImpostogIBSCBSgIBSMungRed = "3477";
        public static readonly string NotaDetImpostogIBSCBSvIBS = "3478";
        public static readonly string NotaDetImpostogIBSCBSgCBS = "3480";
        public static readonly string NotaDetImpostogIBSCBSgCBSgDif = "3481";
        public static readonly string NotaDetImpostogIBSCBSgCBSgDevTrib = "3482";
        public static readonly string NotaDetImpostogIBSCBSgCBSgRed = "3483";
        public static readonly string NFeDetImpostogIBSCBSgCBSgALCZFMCBS = "3484";
        /// <summary>
        /// The block continues at 3486 to 3499 with the TribRegular, TribCompraGov, Mono, credit
        /// and adjustment groups; the Mono group 3488 is followed by its four entries 3489 to 3492.
        /// </summary>
        public static readonly string NotaDetImpostogIBSCBSgTribRegular = "3486";
        public static readonly string NotaDetImpostogIBSCBSgTribCompraGov = "3487";
        public static readonly string NotaDetImpostoIBSCBSgIBSCBSMono = "3488";
        public static readonly string NotaDetImpostoIBSCBSgMonoPadrao = "3489";
        public static readonly string NotaDetImpostoIBSCBSgMonoReten = "3490";
        public static readonly string NotaDetImpostoIBSCBSgMonoRet = "3491";
        public static readonly string NotaDetImpostoIBSCBSgMonoDif = "3492";
        public static readonly string NotaDetImpostoIBSCBSgTransfCred = "3493";
        public static readonly string NotaDetImpostoIBSCBSgAjusteCompet = "3494";
        public static readonly string NotaDetImpostoIBSCBSgEstornoCred = "3495";
        public static readonly string NotaDetImpostoIBSCBSgCredPresOper = "3496";
        public static readonly string NotaDetImpostogIBSCBSgIBSCredPres = "3497";
        public static readonly string NotaDetImpostogIBSCBSgCBSCredPres = "3498";
        public static readonly string NotaDetImpostoIBSCBSgCredPresIBSZFM = "3499";
        /// <summary>
        /// Devol 3500 and DevolIPI 3501 sit between the IBSCBS codes and the TribSN group at 3520,
        /// so the IBSCBS-related codes are not one unbroken range: they resume at 3520 to 3522 and
        /// again at 3550.
        /// </summary>
        public static readonly string NotaDetImpostoDevol = "3500";
        public static readonly string NotaDetImpostoDevolIPI = "3501";
        public static readonly string NotaDetImpostoIBSCBSgTribSN = "3520";
        public static readonly string NotaDetImpostoIBSCBSgTribSNgIBSSN = "3521";
        public static readonly string NotaDetImpostoIBSCBSgTribSNgCBSSN = "3522";
        /// <summary>
        /// The mono ad rem and ad valorem groups come in blocks of five: a group code ending in 0
        /// or 5, followed by four children. For example, 3550 has 3551 to 3554 and 3555 has 3556 to
        /// 3559. IBS uses 3550 to 3559 and CBS uses 3560 to 3569.
        /// </summary>
        public static readonly string NotaDetImpostogIBSMonoAdRem = "3550";
        public static readonly string NotaDetImpostogIBSMonoAdRemgMonoPadrao = "3551";
        public static readonly string NotaDetImpostogIBSMonoAdRemgMonoReten = "3552";
        public static readonly string NotaDetImpostogIBSMonoAdRemgMonoRet = "3553";
        public static readonly string NotaDetImpostogIBSMonoAdRemgpBioDiferenca = "3554";
        public static readonly string NotaDetImpostogIBSMonoAdValorem = "3555";
        public static readonly string NotaDetImpostogIBSMonoAdValoremgMonoPadrao = "3556";
        public static readonly string NotaDetImpostogIBSMonoAdValoremgMonoReten = "3557";
        public static readonly string NotaDetImpostogIBSMonoAdValoremgMonoRet = "3558";
        public static readonly string NotaDetImpostogIBSMonoAdValoremgpBioDiferenca = "3559";
        public static readonly string NotaDetImpostogCBSMonoAdRem = "3560";
        public static readonly string NotaDetImpostogCBSMonoAdRemgMonoPadrao = "3561";
        public static readonly string NotaDetImpostogCBSMonoAdRemgMonoReten = "3562";
        public static readonly string NotaDetImpostoCBSMonoAdRemgMonoRet = "3563";
        public static readonly string NotaDetImpostogCBSMonoAdRemgpBioDiferenca = "3564";
        public static readonly string NotaDetImpostogCBSMonoAdValorem = "3565";
        public static readonly string NotaDetImpostogCBSMonoAdValoremgMonoPadrao = "3566";
        public static readonly string NotaDetImpostogCBSMonoAdValoremgMonoReten = "3567";
        public static readonly string NotaDetImpostogCBSMonoAdValoremgMonoRet = "3568";
        public static readonly string NotaDetImpostogCBSMonoAdValoremgpBioDiferenca = "3569";
        /// <summary>
        /// NotaDetFooter 3600 comes after all tax codes, and the item observation, vItem and
        /// DFeReferenciado codes follow it at 3700 to 3800.
        /// </summary>
        public static readonly string NotaDetFooter = "3600";
        public static readonly string NotaObsItemObsCont = "3700";
        public static readonly string NotaObsItemObsFisco = "3710";
        public static readonly string NotaDetvItem = "3750";
        public static readonly string NotaDFeReferenciado = "3800";

        /// <summary>
        /// NotaTotal 3990 still begins with "3", like the item codes, although its child groups
        /// start at 4000.
        /// </summary>
        public static readonly string NotaTotal = "3990";
        public static readonly string NotaTotalIcmsTotal = "4000";
        public static readonly string NotaTotalISSQNtot = "4100";
        public static readonly string NotaTotalRetTrib = "4200";
        public static readonly string NotaTotalISTot = "4300";
        /// <summary>
        /// The IBSCBS total group 4350 has 4360 to 4397 under it, and 4365 and 4370 nest under the
        /// gIBS part at 4360.
        /// </summary>
        public static readonly string NotaTotalIBSCBSTot = "4350";
        public static readonly string NotaTotalIBSCBSTotgIBS = "4360";
        public static readonly string NotaTotalIBSCBSTotgIBSgIBSUF = "4365";
        public static readonly string NotaTotalIBSCBSTotgIBSgIBSMun = "4370";
        public static readonly string NotaTotalIBSCBSTotgCBS = "4380";
        public static readonly string NotaTotalIBSCBSTotgMono = "4390";
        public static readonly string NotaTotalIBSCBSTotgEstornoCred = "4395";
        public static readonly string NotaTotalIBSCBSTotgTribSN = "4397";
        public static readonly string NotaTotalvNFTot = "4400";
        /// <summary>
        /// NotaTransp is "5", the first digit of every transport code from 5000 to 5710;
        /// NotaTranspVolLacres 5710 nests under NotaTranspVol 5700.
        /// </summary>
        public static readonly string NotaTransp = "5";
        public static readonly string NotaTranspModFrete = "5000";
        public static readonly string NotaTranspTransporta = "5100";
        public static readonly string NotaTranspRetTransp = "5200";
        public static readonly string NotaTranspVeicTransp = "5300";
        public static readonly string NotaTranspReboque = "5400";
        public static readonly string NotaTranspVagao = "5500";
        public static readonly string NotaTranspBalsa = "5600";
        public static readonly string NotaTranspVol = "5700";
        public static readonly string NotaTranspVolLacres = "5710";
        /// <summary>
        /// NotaCobr is "6", but that digit also begins NotaPag 6500 through NotaGPgtoVincGPgto
        /// 6700, not only the 6000 and 6100 Cobr codes.
        /// </summary>
        public static readonly string NotaCobr = "6";
        public static readonly string NotaCobrFat = "6000";
        public static readonly string NotaCobrDup = "6100";
        public static readonly string NotaPag = "6500";
        public static readonly string NotaDetPag = "6510";
        public static readonly string NotaPagCard = "6550";
        public static readonly string NotaInfIntermed = "6600";
        public static readonly string NotaGPgtoVincGPgto = "6700";
        /// <summary>
        /// ObsCont, ObsFisco and ProcRef sit at 7100, 7200 and 7300 under the 7000 InfAdic group.
        /// </summary>
        public static readonly string NotaInfAdic = "7000";
        public static readonly string NotaInfAdicObsCont = "7100";
        public static readonly string NotaInfAdicObsFisco = "7200";
        public static readonly string NotaInfAdicProcRef = "7300";
        public static readonly string NotaExporta = "8000";
        public static readonly string NotaCompra = "9000";
        /// <summary>
        /// NotaCana 9500 has the children 9510 and 9520, while NotaInfRespTec 9800 and the two 99xx
        /// codes below stand alone.
        /// </summary>
        public static readonly string NotaCana = "9500";
        public static readonly string NotaCanaForDia = "9510";
        public static readonly string NotaCanaDeduc = "9520";
        public static readonly string NotaInfRespTec = "9800";

        /// <summary>
        /// These two 99xx codes are the last four-digit values in the Nota region; the B2B codes
        /// after them use five digits.
        /// </summary>
        public static readonly string NotaAgropecuarioDefensivo = "9910";
        public static readonly string NotaAgropecuarioGuiaTransito = "9920";

        #region B2B
        /// <summary>
        /// DadosAdicionais para o B2B
        /// </summary>
        public static readonly string DadosAdic = "10000";
        /// <summary>
        /// Informações referentes ao arquivo da nota
        /// </summary>
        public static readonly string DadosAdicB2B = "10100";
        /// <summary>
        /// Nome do arquivo
        /// </summary>
        public static readonly string DadosAdicB2BFileName = "10101";
        /// <summary>
        /// Tipo do documento fiscal do arquivo
        /// </summary>
        public static readonly string DadosAdicB2BFileType = "10110";
        /// <summary>
        /// Diretório onde o arquivo deve ser gravado
        /// </summary>
        public static readonly string DadosAdicB2BDirectory = "10150";

        /// <summary>
        /// Diretório onde o PDF deve ser gravado
        /// </summary>
        public static readonly string DadosAdicB2BPDFDirectory = "10160";
        /// <summary>
        /// Observações a ser impressa
        /// </summary>
        public static readonly string DadosAdicObs = "10200";
        /// <summary>
        /// Código de Barra a ser impresso
        /// </summary>
        public static readonly string DadosAdicCodigoBarra = "10210";
        /// <summary>
        /// Id do ERP de controle
        /// </summary>
        public static readonly string DadosAdicErpControl = "10240";
        /// <summary>
        /// Chave da impressora pelas configurações
        /// </summary>
        public static readonly string DadosAdicPrinterKey = "10250";
        /// <summary>
        /// Chave da impressora pelas configurações
        /// </summary>
        public static readonly string DadosAdicContingencyPrinterKey = "10260";
        /// <summary>
        /// Valor booleano se deve imprimir ou não
        /// </summary>
        public static readonly string DadosAdicNaoImprimirDocumento = "10270";
        /// <summary>
        /// Valor booleano se deve imprimir ou não
        /// </summary>
        public static readonly string DadosAdicBloquearImpressao = "10271";
        /// <summary>
        /// EPrint Server address para solicitar a impressão
        /// </summary>
        public static readonly string DadosAdicEPrintServerAddress = "10280";



        /// <summary>
        /// Form base a ser utilizado para impressão
        /// </summary>
        public static readonly string DadosAdicBaseForm = "10290";
        /// <summary>
        /// Grupo Id7
        /// </summary>
        public static readonly string ResponsavelTecnico = "10295";
        /// <summary>
        /// Valor booleano se deve imprimir ou não
        /// </summary>
        public static readonly string ImpressaoControlada = "10300";

        /// <summary>
        /// Grupo de boletos
        /// </summary>
        public static readonly string Boleto = "20000";
        /// <summary>
        /// Nome do Formulario de impressão
        /// </summary>
        public static readonly string BoletoFormulario = "20100";
        /// <summary>
        /// Texto do código de Barra do boleto
        /// </summary>
        public static readonly string BoletoCodigoBarra = "20150";
        /// <summary>
        /// Texto do código de Barra do boleto
        /// </summary>
        public static readonly string BoletoCodigoBarra2 = "20160";
        /// <summary>
        /// Texto do QrCode
        /// </summary>
        public static readonly string BoletoQrcode = "20170";
        /// <summary>
        /// BoletoDados 20200 has the same text as NotaBoletoDados in the Boletos region, and Boleto
        /// 20000 equals NotaBoletosHeader, so the 20xxx fields of the two regions cannot be told
        /// apart by value.
        /// </summary>
        public static readonly string BoletoDados = "20200";
        /// <summary>
        /// Grupo que contem os dados da nota
        /// </summary>
        public static readonly string BoletoDadosPrimeiraVia = "20300";



        /// <summary>
        /// Grupo de DOCUMENTOS
        /// </summary>
        public static readonly string Documento = "21000";
        /// <summary>
        /// Nome do Formulario de impressão
        /// </summary>
        public static readonly string DocumentoFormulario = "21100";
        /// <summary>
        /// Texto do código de Barra do DOCUMENTO
        /// </summary>
        public static readonly string DocumentoCodigoBarra = "21150";
        /// <summary>
        /// DocumentoDados completes the 21xxx Documento group: 21000 for the group, 21100
        /// DocumentoFormulario, 21150 DocumentoCodigoBarra, and 21200 here.
        /// </summary>
        public static readonly string DocumentoDados = "21200";


        /// <summary>
        /// Grupo do PIX
        /// </summary>
        public static readonly string Pix = "27000";
        /// <summary>
        /// Dados gerais do qrcode
        /// </summary>
        public static readonly string PixDadosGerais = "27100";
        /// <summary>
        /// PixInfAgend 27200 has six children at steps of ten, 27210 to 27260, and it sits beside
        /// PixDadosGerais 27100 under the Pix group 27000.
        /// </summary>
        public static readonly string PixInfAgend = "27200";
        public static readonly string PixInfAgendPrimeiroDesc = "27210";
        public static readonly string PixInfAgendSegundoDesc = "27220";
        public static readonly string PixInfAgendMulta = "27230";
        public static readonly string PixInfAgendJuros = "27240";
        public static readonly string PixInfAgendAbatimento = "27250";
        public static readonly string PixInfAgendCalendario = "27260";




        /// <summary>
        /// ItensDinamicos 30000 and its item 30100 are the highest codes of the Nota region.
        /// </summary>
        public static readonly string ItensDinamicos = "30000";
        public static readonly string ItensDinamicosItem = "30100";

        #endregion

        #endregion
        #region Cancelamento

        /// <summary>
        /// The Cancelamento codes reuse 0000, 1000 and 1100, so NotaCancDescr equals NFe and
        /// NotaCancInf equals Lote by value.
        /// </summary>
        public static readonly string NotaCancDescr = "0000";
        public static readonly string NotaCancInf = "1000";
        public static readonly string NotaCancBody = "1100";
        /// <summary>
        /// NotaCancTempoLimite is the only five-digit code in this region, and 11000 appears
        /// nowhere else in the class.
        /// </summary>
        public static readonly string NotaCancTempoLimite = "11000";

        #endregion

        #region Inutilização
        /// <summary>
        /// Inutilização repeats the Cancelamento values exactly: 0000, 1000 and 1100.
        /// </summary>
        public static readonly string NotaInut = "0000";
        public static readonly string NotaInutInf = "1000";
        public static readonly string NotaInutBody = "1100";

        #endregion

        #region Processamento interno
        /// <summary>
        /// In this region NotaDataSit and NotaAbortChave both hold 1000, and NotaCanInu holds 0000,
        /// so two fields of the same region share a value.
        /// </summary>
        public static readonly string NotaDataSit = "1000";
        public static readonly string NotaDataSitTpAmb = "1100";
        public static readonly string NotaCanInu = "0000";
        public static readonly string NotaAbortChave = "1000";
        #endregion


        #region Ajuste Conclusao
        /// <summary>
        /// NotaAjusteIntegrarStatusFinal is 2000, the same text as Nota.
        /// </summary>
        public static readonly string NotaAjusteChave = "1000";
        public static readonly string NotaAjusteIntegrarStatusFinal = "2000";
        #endregion

        #region DFe

        /// <summary>
        /// The DFe codes place DistNSU, ConsNSU and ConsChNFe at 1100, 1200 and 1300 under the 1000
        /// middle group.
        /// </summary>
        public static readonly string NotaDFeHeader = "0000";
        public static readonly string NotaDFeMiddle = "1000";
        public static readonly string NotaDFeDistNSU = "1100";
        public static readonly string NotaDFeConsNSU = "1200";
        public static readonly string NotaDFeConsChNFe = "1300";
        #endregion

        #region Boletos
        /// <summary>
        /// NotaBoletosHeader 20000 and the codes from 20100 to 20300 below repeat, field for field,
        /// the values of Boleto through BoletoDadosPrimeiraVia in the Nota region; only 20001 to
        /// 20003 are unique to this region.
        /// </summary>
        public static readonly string NotaBoletosHeader = "20000";
        public static readonly string NotaBoletoChave = "20001";
        public static readonly string NotaBoletoNaoImprimir = "20002";
        public static readonly string NotaBoletoImpressora = "20003";

        public static readonly string NotaBoletoFormulario = "20100";
        public static readonly string NotaBoletoCodigoBarra = "20150";
        public static readonly string NotaBoletoCodigoBarra2 = "20160";
        public static readonly string NotaBoletoQrcode = "20170";
        public static readonly string NotaBoletoDados = "20200";
        /// <summary>
        /// Grupo que contem os dados da nota
        /// </summary>
        public static readonly string NotaBoleto = "20300";




        /// <summary>
        /// Grupo que contem os dados | produto
        /// </summary>
        public static readonly string BoletoDadosAdic = "60000";
        /// <summary>
        /// Informações referentes ao arquivo do boleto
        /// </summary>
        public static readonly string BoletoDadosAdicB2B = "60100";

        #endregion

        #region NFe - Recopi
        /// <summary>
        /// Recopi codes nest by digit: the 1100 item list sits under the 1000 request, 1110 sits
        /// under 1100, and 1200 sits beside the list.
        /// </summary>
        public static readonly string RecopiHeader = "0000";
        public static readonly string RecopiRequest = "1000";
        public static readonly string RecopiRequestItemList = "1100";
        public static readonly string RecopiRequestItem = "1110";
        public static readonly string RecopiRequestNF = "1200";
        #endregion

        #region NFe - EnvRegistro
        /// <summary>
        /// EnvRegistro uses 3000 for NotaRegistro, with PlacaVeiculo, PlacaCarreta, PlacaCarreta2
        /// and FormSeguranca at 3100 to 3400 under it.
        /// </summary>
        public static readonly string NotaEnvRegistroHeader = "0000";
        public static readonly string NotaEnvRegistroLote = "1000";
        public static readonly string NotaRegistro = "3000";
        public static readonly string NotaRegistroPlacaVeiculo = "3100";
        public static readonly string NotaRegistroPlacaCarreta = "3200";
        public static readonly string NotaRegistroPlacaCarreta2 = "3300";
        public static readonly string NotaRegistroFormSeguranca = "3400";
        #endregion

        /// <summary>
        /// The constructor only forwards the input text to AbstractTransformToXml; every other
        /// member is static, so this class adds no instance state.
        /// </summary>
        public AbstractTransformToXmlNFe400(string data) : base(data)
        {
        }
    }
}
