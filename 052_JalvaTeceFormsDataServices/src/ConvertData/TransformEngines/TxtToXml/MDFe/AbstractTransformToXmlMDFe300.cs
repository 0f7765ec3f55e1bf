/*
 * Defines a transform class that holds a table of five-digit string codes in four regions,
 * criacao, consulta, abort and ajusteChave, and passes the text it is built with unchanged to
 * AbstractTransformToXml. It does no parsing of its own. Its public static fields can be read by
 * derived classes or any other code that needs to match these codes. Every value inside criacao is
 * distinct, but some values repeat across regions, so a bare value such as 10000 matches fields in
 * more than one region.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe
{
    /// <summary>
    /// Adds no instance state to AbstractTransformToXml; everything it declares beyond the
    /// constructor is static and shared by all instances.
    /// </summary>
    public class AbstractTransformToXmlMDFe300 : AbstractTransformToXml
    {
        /// <summary>
        /// Only forwards the raw text to the base constructor, so whatever validation or storage
        /// happens there applies here unchanged.
        /// </summary>
        public AbstractTransformToXmlMDFe300(string data) : base(data)
        {

        }

        #region criacao

        /// <summary>
        /// These are static readonly rather than const, so they are set at type initialization and
        /// are not compile-time constants; C# will not accept them as plain switch case labels,
        /// only in equality checks or pattern guards.
        /// </summary>
        public static readonly string MDFe                                                          = "00000";
        public static readonly string MDFeIdLote                                                    = "00001";

        /// <summary>
        /// The 1xxxxx-style block starting here reads as a hierarchy by digits: a nested entry
        /// keeps the leading digits of its parent and fills the next digit, so 14000, 14100 and
        /// 14110 form a chain.
        /// </summary>
        public static readonly string Manifesto                                                     = "10000";
        public static readonly string InfMDFe                                                       = "11000";
        public static readonly string ManifestoIde                                                  = "12000";
        public static readonly string ManifestoIdeInfMunCarrega                                     = "12100";
        public static readonly string ManifestoIdeInfPercurso                                       = "12200";
        public static readonly string ManifestoEmit                                                 = "13000";
        public static readonly string ManifestoEmitEnderEmit                                        = "13100";
        public static readonly string ManifestoInfModal                                             = "13900";
        /// <summary>
        /// Under 14000 the second-level entries step by hundreds (14100, 14200, 14300, 14400) and
        /// third-level entries by tens beneath them.
        /// </summary>
        public static readonly string ManifestoInfModalRodo                                         = "14000";
        public static readonly string ManifestoInfModalRodoInfANTT                                  = "14100";
        /// <summary>
        /// Traced: 14110 shares 141 with 14100 and 14 with 14000, which places it under both by
        /// prefix.
        /// </summary>
        public static readonly string ManifestoInfModalRodoInfANTTInfCIOT                           = "14110";
        public static readonly string ManifestoInfModalRodoInfANTTValePed                           = "14120";
        /// <summary>
        /// 14121 and 14122 sit under 14120 in the fourth digit, the deepest place the five-digit
        /// scheme can still show nesting.
        /// </summary>
        public static readonly string ManifestoInfModalRodoInfANTTValePedDisp                       = "14121";
        public static readonly string ManifestoInfModalRodoInfANTTValePedcategCombVeic              = "14122";
        public static readonly string ManifestoInfModalRodoInfANTTInfContratante                    = "14130";
        public static readonly string ManifestoInfModalRodoInfANTTInfContratanteInfContrato         = "14131";
        public static readonly string ManifestoInfModalRodoInfANTTInfPag                            = "14140";
        /// <summary>
        /// The run 14141 to 14145 gives 14140 five direct children, one per last digit.
        /// </summary>
        public static readonly string ManifestoInfModalRodoInfANTTInfPagComp                        = "14141";
        public static readonly string ManifestoInfModalRodoInfANTTInfPagInfPrazo                    = "14142";
        public static readonly string ManifestoInfModalRodoInfANTTInfPagInfBancCod                  = "14143";
        public static readonly string ManifestoInfModalRodoInfANTTInfPagInfBancCnpjIpef             = "14144";
        public static readonly string ManifestoInfModalRodoInfANTTInfPagInfBancPix                  = "14145";
        /// <summary>
        /// 14200 and 14300 each have their own tens-level children at 14210/14220 and 14310, so
        /// they do not collide with the 141xx range.
        /// </summary>
        public static readonly string ManifestoInfModalRodoVeicTracao                               = "14200";
        public static readonly string ManifestoInfModalRodoVeicTracaoProp                           = "14210";
        public static readonly string ManifestoInfModalRodoVeicTracaoCondutor                       = "14220";
        public static readonly string ManifestoInfModalRodoVeicReboque                              = "14300";
        public static readonly string ManifestoInfModalRodoVeicReboqueProp                          = "14310";
        public static readonly string ManifestoInfModalRodoLacRodo                                   = "14400";
        public static readonly string ManifestoInfModalAereo                                        = "15000";
        public static readonly string ManifestoInfModalAquav                                        = "16000";
        public static readonly string ManifestoInfModalAquavInfTermCarrega                          = "16100";
        public static readonly string ManifestoInfModalAquavInfTermDescarrega                       = "16200";
        public static readonly string ManifestoInfModalAquavInfEmbComb                              = "16300";
        public static readonly string ManifestoInfModalAquavInfUnidCargaVazia                       = "16400";
        public static readonly string ManifestoInfModalAquavInfUnidTranspVazia                      = "16500";
        public static readonly string ManifestoInfModalFerrov                                       = "17000";
        public static readonly string ManifestoInfModalFerrovTrem                                   = "17100";
        public static readonly string ManifestoInfModalFerrovVag                                    = "17200";
        /// <summary>
        /// From 18000 onward the names nest deeper than the digits can: 18111 and 18112 differ only
        /// in the last digit even though the names put 18112 under 18111, so nesting below 1811x is
        /// carried only by the names.
        /// </summary>
        public static readonly string ManifestoInfDoc                                               = "18000";
        public static readonly string ManifestoInfDocInfMunDescarga                                 = "18100";
        /// <summary>
        /// The InfCTe, InfNFe and InfMDFeTransp groups at 18110, 18130 and 18150 reuse the same
        /// offsets, +1 through +4 and +7, so a matching child in each group sits at the same
        /// distance from its base.
        /// </summary>
        public static readonly string ManifestoInfDocInfMunDescargaInfCTe                           = "18110";
        public static readonly string ManifestoInfDocInfMunDescargaInfCTeInfUnidTransp              = "18111";
        public static readonly string ManifestoInfDocInfMunDescargaInfCTeInfUnidTranspLacUnidTransp = "18112";
        public static readonly string ManifestoInfDocInfMunDescargaInfCTeInfUnidTranspInfUnidCarga  = "18113";
        public static readonly string ManifestoInfDocInfMunDescargaInfCTeInfUnidTranspInfUnidCargaLacUnidCarga = "18114";
        /// <summary>
        /// 18117 is +7 from 18110, matching 18137 under 18130 and 18157 under 18150.
        /// </summary>
        public static readonly string ManifestoInfDocInfMunDescargaInfCTePeri                      = "18117";
        /// <summary>
        /// The names tie 18120, 18123 and 18124 to InfCTe, yet their values fall outside the 1811x
        /// run, so matching on the prefix 1811 would not include them.
        /// </summary>
        public static readonly string ManifestoInfDocInfMunDescargaInfCTeInfEntregaParcial          = "18120";
        public static readonly string ManifestoInfDocInfMunDescargaInfCTeIndPrestacaoParcial        = "18123";
        public static readonly string ManifestoInfDocInfMunDescargaInfCTeInfNFePrestParcial         = "18124";
        /// <summary>
        /// Traced: 18130 plus 4 gives 18134, the same offset as 18114 from 18110 and 18154 from
        /// 18150.
        /// </summary>
        public static readonly string ManifestoInfDocInfMunDescargaInfNFe                           = "18130";
        public static readonly string ManifestoInfDocInfMunDescargaInfNFeInfUnidTransp              = "18131";
        public static readonly string ManifestoInfDocInfMunDescargaInfNFeInfUnidTranspLacUnidTransp = "18132";
        public static readonly string ManifestoInfDocInfMunDescargaInfNFeInfUnidTranspInfUnidCarga  = "18133";
        public static readonly string ManifestoInfDocInfMunDescargaInfNFeInfUnidTranspInfUnidCargaLacUnidCarga = "18134";
        public static readonly string ManifestoInfDocInfMunDescargaInfNFePeri                      = "18137";
        public static readonly string ManifestoInfDocInfMunDescargaInfMDFeTransp                    = "18150";
        public static readonly string ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTransp       = "18151";
        public static readonly string ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTranspLacUnidTransp = "18152";
        public static readonly string ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTranspInfUnidCarga  = "18153";
        public static readonly string ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTranspInfUnidCargaLacUnidCarga = "18154";
        public static readonly string ManifestoInfDocInfMunDescargaInfMDFeTranspPeri                       = "18157";
        /// <summary>
        /// 18500 and its children 18510, 18520 and 18530 use tens under a hundreds-level entry, the
        /// same shape as the 141xx block.
        /// </summary>
        public static readonly string ManifestoSeg                                                  = "18500";
        public static readonly string ManifestoSegInfResp                                           = "18510";
        public static readonly string ManifestoSegInfSeg                                            = "18520";
        public static readonly string ManifestoSegNAver                                             = "18530";
        /// <summary>
        /// Under 18710 the children come in two pairs, 18711/18712 and 18715/18716, leaving 18713
        /// and 18714 unassigned.
        /// </summary>
        public static readonly string ManifestoProdPred                                             = "18700";
        public static readonly string ManifestoProdPredInfLotacao                                   = "18710";
        public static readonly string ManifestoProdPredInfLotacaoInfCarregaCep                      = "18711";
        public static readonly string ManifestoProdPredInfLotacaoInfCarregalatLong                  = "18712";
        public static readonly string ManifestoProdPredInfLotacaoInfDescarregaCep                   = "18715";
        public static readonly string ManifestoProdPredInfLotacaoInfDescarregaLatLong               = "18716";
        /// <summary>
        /// 19000 through 30000 are single top-level codes with no nested entries declared here.
        /// </summary>
        public static readonly string ManifestoTot                                                  = "19000";
        public static readonly string ManifestoLacres                                               = "20000";
        public static readonly string ManifestoAutXml                                               = "20500";
        public static readonly string ManifestoInfAdic                                              = "21000";
        /// <summary>
        /// 26000 is a distinct value from ResponsavelTecnico at 50295, so the two fields never
        /// match the same code.
        /// </summary>
        public static readonly string ManifestoInfRespTec                                           = "26000";
        public static readonly string ManifestoInfMDFeSupl                                          = "30000";
        /// <summary>
        /// The 5xxxx block has its own nesting: 50100 owns 50110, 50150 and 50160, while the other
        /// 502xx entries are siblings under 50000.
        /// </summary>
        public static readonly string DadosAdic                                                     = "50000";
        public static readonly string DadosAdicB2B                                                  = "50100";
        public static readonly string DadosAdicB2BFileType                                          = "50110";
        public static readonly string DadosAdicB2BDirectory                                         = "50150";
        public static readonly string DadosAdicB2BPDFDirectory                                      = "50160";
        public static readonly string DadosAdicObs                                                  = "50200";
        public static readonly string DadosAdicErpControl                                           = "50240";
        public static readonly string DadosAdicPrinterKey                                           = "50250";
        public static readonly string DadosAdicContingencyPrinterKey                                = "50260";
        /// <summary>
        /// 50270 and 50271 differ only in the last digit, the one place in this block where an
        /// entry sits directly beside its neighbour.
        /// </summary>
        public static readonly string DadosAdicNaoImprimirDocumento                                 = "50270";
        public static readonly string DadosAdicBloquearImpressao                                    = "50271";
        public static readonly string DadosAdicEPrintServerAddress                                  = "50280";
        public static readonly string DadosAdicBaseForm                                             = "50290";
        public static readonly string ResponsavelTecnico                                            = "50295";
        /// <summary>
        /// 61000 opens a separate block whose three entries step by fifties and hundreds: 61100,
        /// 61150, 61200.
        /// </summary>
        public static readonly string Documento                                                     = "61000";
        public static readonly string DocumentoFormulario                                           = "61100";
        public static readonly string DocumentoCodigoBarra                                          = "61150";
        public static readonly string DocumentoDados                                                = "61200";
        #endregion

        #region consulta
        /// <summary>
        /// 00010 is also the value of ManifestoAbort, so this field and that one match the same
        /// code.
        /// </summary>
        public static readonly string ManifestoConsult              = "00010";
        /// <summary>
        /// Same value as Manifesto in the criacao region, so a comparison against 10000 alone
        /// cannot tell these two apart.
        /// </summary>
        public static readonly string ManifestoConsultDocNotClosed  = "10000";
        #endregion

        #region abort
        /// <summary>
        /// Same value as ManifestoConsult; the abort region declares only this one code.
        /// </summary>
        public static readonly string ManifestoAbort                = "00010";
        #endregion

        #region ajusteChave
        /// <summary>
        /// 10000 appears here a third time, after Manifesto and ManifestoConsultDocNotClosed.
        /// </summary>
        public static readonly string ManifestoAjusteChave                      = "10000";
        /// <summary>
        /// Equal to InfMDFe in the criacao region, the second value this region shares with that
        /// one.
        /// </summary>
        public static readonly string ManifestoAjusteIntegrarStatusFinal        = "11000";
        #endregion
    }
}
