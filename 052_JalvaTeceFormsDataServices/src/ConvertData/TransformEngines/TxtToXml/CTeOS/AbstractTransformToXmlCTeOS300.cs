/*
 * Holds the five-character record codes of the CTeOS300 text layout as static strings. Each input
 * line begins with one of these codes, and TransformToXmlEngineCTeOS300 identifies lines by
 * comparing their start with them through StartsWith. The class only passes the raw text on to
 * AbstractTransformToXml. All codes are static, so they are read through the type name. Because
 * they are static readonly rather than const, they cannot be used as case labels in a switch, so
 * comparisons have to be written as calls such as StartsWith or Equals.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS
{
    public class AbstractTransformToXmlCTeOS300 : AbstractTransformToXml
    {
        #region Enum

        /// <summary>
        /// Only forwards the text to the base class; none of the codes below depend on it.
        /// </summary>
        public AbstractTransformToXmlCTeOS300(string data) : base(data)
        {
        }

        /// <summary>
        /// First record of the file: FillSendCommandList rejects input whose first line does not
        /// start with this code and returns an error that names the group "&lt;CTe&gt;".
        /// </summary>
        public static readonly string CTe = "00000";

        /// <summary>
        /// Must be the line right after the header; an empty line or any other code there makes
        /// FillSendCommandList return an error naming "&lt;enviCTe&gt;" and "idLote".
        /// </summary>
        public static readonly string CTeIdLote = "00001";

        /// <summary>
        /// Opens each document block: lines are gathered into one command until the next line
        /// starting with this code or the end of text, so every other code that follows, such as
        /// 11000 or 50000, belongs to the block above it.
        /// </summary>
        public static readonly string Conhecimento = "10000";

        /// <summary>
        /// ExtractDocumentFromTxtEnv searches for the literal "11000" followed by the separator and
        /// takes the access key from the last field of that line; it does not read this field, so
        /// changing the value here does not change that search.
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

        public static readonly string ConhecimentoInfCteComp = "24000";
        public static readonly string ConhecimentoInfCteAnu = "25000";

        public static readonly string ConhecimentoAutXml = "25500";

        public static readonly string ConhecimentoInfRespTec = "26000";

        /// <summary>
        /// Besides 10000, this code can open a block in FillSendCommandList, but only when it
        /// directly follows the batch line; once a block has begun, a 50000 line is absorbed into
        /// it.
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
