/*
 * Record-code table for the CTeOS400 text layout, used by TransformToXmlEngineCTeOS400 to
 * recognise input lines by their first five characters with StartsWith. The constructor just hands
 * the text to AbstractTransformToXml; every code is static and read through the type name. Since
 * the fields are static readonly and not const, they are not compile-time constants and cannot
 * appear as switch case labels.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS
{
    public class AbstractTransformToXmlCTeOS400 : AbstractTransformToXml
    {
        #region Enum
        /// <summary>
        /// Passes the text to the base class unchanged; the codes are shared by every instance.
        /// </summary>
        public AbstractTransformToXmlCTeOS400(string data) : base(data)
        {
        }

        /// <summary>
        /// Header code: FillSendCommandList requires the first line read to start with it,
        /// otherwise it returns an error whose group is "&lt;CTe&gt;".
        /// </summary>
        public static readonly string CTe = "00000";

        /// <summary>
        /// Expected on the line right after the header; if an empty line or another code appears
        /// there, FillSendCommandList returns an error string naming "&lt;enviCTe&gt;" and
        /// "idLote".
        /// </summary>
        public static readonly string CTeIdLote = "00001";

        /// <summary>
        /// Marks the start of a document block: FillSendCommandList collects every following line
        /// into the same command until the next line that starts with this code, or the end of the
        /// text.
        /// </summary>
        public static readonly string Conhecimento = "10000";

        /// <summary>
        /// ExtractDocumentFromTxtEnv uses its own literal "11000" plus separator to find a
        /// document's key line, with the key in the last field, so editing this value does not
        /// affect extraction.
        /// </summary>
        public static readonly string InfCTe = "11000";
        public static readonly string ConhecimentoIde = "11100";
        public static readonly string ConhecimentoIdeInfPercurso = "11110";
        public static readonly string ConhecimentoIdeContingency = "11200";

        public static readonly string ConhecimentoCompl = "11300";
        public static readonly string ConhecimentoComplObsCont = "11340";
        public static readonly string ConhecimentoComplObsFisco = "11350";

        public static readonly string ConhecimentoEmit = "12000";
        public static readonly string ConhecimentoEmitEnderEmit = "12010";

        public static readonly string ConhecimentoToma = "12500";
        public static readonly string ConhecimentoTomaEnderToma = "12510";

        public static readonly string ConhecimentoVPrest = "13000";
        public static readonly string ConhecimentoVPrestComp = "13110";

        public static readonly string ConhecimentoImp = "14000";
        public static readonly string ConhecimentoImpICMS00 = "14100";
        public static readonly string ConhecimentoImpICMS20 = "14120";
        public static readonly string ConhecimentoImpICMS45 = "14145";
        public static readonly string ConhecimentoImpICMS90 = "14190";
        public static readonly string ConhecimentoImpICMSOutraUF = "14200";
        public static readonly string ConhecimentoImpICMSSN = "14210";
        public static readonly string ConhecimentoImpMiddle = "14300";
        public static readonly string ConhecimentoImpICMSUFFim = "14400";
        public static readonly string ConhecimentoImpInfTribFed = "14500";

        public static readonly string ConhecimentoInfCTeNorm = "15000";

        public static readonly string ConhecimentoInfCTeNormInfServico = "15100";
        public static readonly string ConhecimentoInfCTeNormInfServicoInfQ = "15110";

        public static readonly string ConhecimentoInfCTeNormInfDocRef = "15200";
        public static readonly string ConhecimentoInfCTeNormSeg = "15300";
        public static readonly string ConhecimentoInfCTeNormInfModal = "15400";
        public static readonly string ConhecimentoRodoOS = "16000";
        public static readonly string ConhecimentoRodoOSVeic = "16200";
        public static readonly string ConhecimentoRodoOSVeicProp = "16400";
        public static readonly string ConhecimentoRodoOSInfFretamento = "17000";

        public static readonly string ConhecimentoInfCTeNormInfCteSub = "22000";
        public static readonly string ConhecimentoInfCTeNormInfCteSubRefCteAnu = "22100";
        public static readonly string ConhecimentoInfCTeNormInfCteSubTomaICMSRefNFe = "22200";
        public static readonly string ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF = "22230";
        public static readonly string ConhecimentoInfCTeNormInfCteSubTomaICMSRefCte = "22260";

        public static readonly string ConhecimentoInfCTeNormCobr = "23000";
        public static readonly string ConhecimentoInfCTeNormCobrFat = "23100";
        public static readonly string ConhecimentoInfCTeNormCobrDup = "23200";

        /// <summary>
        /// Like every other code apart from 10000, lines with these codes simply travel inside the
        /// block of the preceding 10000 line when the text is split into commands.
        /// </summary>
        public static readonly string ConhecimentoInfCTeNormInfGTVe = "23300";
        public static readonly string ConhecimentoInfCTeNormInfGTVeComp = "23310";

        public static readonly string ConhecimentoInfCteComp = "24000";
        public static readonly string ConhecimentoAutXml = "25500";

        public static readonly string ConhecimentoInfRespTec = "26000";

        /// <summary>
        /// May open a block in FillSendCommandList only as the first line after the batch record;
        /// later it is appended to the block that is open at that point.
        /// </summary>
        public static readonly string DadosAdic = "50000";
        public static readonly string DadosAdicB2B = "50100";
        public static readonly string DadosAdicB2BFileType = "50110";
        public static readonly string DadosAdicB2BDirectory = "50150";
        public static readonly string DadosAdicB2BPDFDirectory = "50160";
        public static readonly string DadosAdicObs = "50200";
        public static readonly string DadosAdicErpControl = "50240";
        public static readonly string DadosAdicPrinterKey = "50250";
        public static readonly string DadosAdicContingencyPrinterKey = "50260";
        public static readonly string DadosAdicNaoImprimirDocumento = "50270";
        public static readonly string DadosAdicBloquearImpressao = "50271";
        public static readonly string DadosAdicEPrintServerAddress = "50280";
        public static readonly string DadosAdicBaseForm = "50290";

        public static readonly string Documento = "61000";
        public static readonly string DocumentoFormulario = "61100";
        public static readonly string DocumentoCodigoBarra = "61150";
        public static readonly string DocumentoDados = "61200";

        #endregion
    }
}
