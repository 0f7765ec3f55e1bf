/*
 * Pairs each *Record field, a layout record code read from AbstractTransformToXmlNFe400, with a
 * *Value sibling holding the XML group tag reported alongside it. Each Field* entry, or *Field
 * entry in NFe400DictionaryConstants, names one tag within a group. The fields are static
 * readonly, so the record codes are copied from AbstractTransformToXmlNFe400 when each class is
 * first initialized. NFe400DictionaryConstants applies the same pairing to the payment-link
 * groups.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains
{
    /// <summary>
    /// Record codes (the layout's, taken from AbstractTransformToXmlNFe400), group names (*Value) and
    /// tag names (Field*) the NF-e 4.00 verification chains report their errors against.
    /// </summary>
    public static class NFe400Constants
    {
        /// <summary>
        /// These are the record codes of the IBS/CBS total groups. gIBSUF and gIBSMun are named
        /// under gIBS in the layout (NotaTotalIBSCBSTotgIBSgIBSUF, NotaTotalIBSCBSTotgIBSgIBSMun),
        /// and each has its own tag.
        /// </summary>
        public static readonly string AgroupIBSRecord = AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgIBS;
        public static readonly string AgroupIBSValue = "<gIBS>";
        public static readonly string AgroupIBSUFRecord = AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgIBSgIBSUF;
        public static readonly string AgroupIBSUFValue = "<gIBSUF>";
        public static readonly string AgroupIBSMunRecord = AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgIBSgIBSMun;
        public static readonly string AgroupIBSMunValue = "<gIBSMun>";
        public static readonly string AgroupCBSRecord = AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgCBS;
        public static readonly string AgroupCBSValue = "<gCBS>";
        public static readonly string AgroupMonoRecord = AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgMono;
        public static readonly string AgroupMonoValue = "<gMono>";
        public static readonly string AgroupEstornoCredRecord = AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgEstornoCred;
        public static readonly string AgroupEstornoCredValue = "<gEstornoCred>";
        public static readonly string AgroupTribSNRecord = AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgTribSN;
        public static readonly string AgroupTribSNValue = "<gTribSN>";
        public static readonly string TotalRecord = AbstractTransformToXmlNFe400.NotaTotalvNFTot;
        public static readonly string TotalValue = "<total>";
        /// <summary>
        /// The transport group is keyed by the layout's NotaTranspModFrete code. The Transp*
        /// records that follow are its subgroups, and each is reported under its own tag.
        /// </summary>
        public static readonly string TranspRecord = AbstractTransformToXmlNFe400.NotaTranspModFrete;
        public static readonly string TranspValue = "<transp>";
        /// <summary>
        /// &lt;transporta&gt;, &lt;retTransp&gt;, &lt;veicTransp&gt;, &lt;reboque&gt;, &lt;vol&gt;
        /// and &lt;lacres&gt; each have their own record code. The &lt;lacres&gt; code is named
        /// under NotaTranspVol.
        /// </summary>
        public static readonly string TranspTransportaRecord = AbstractTransformToXmlNFe400.NotaTranspTransporta;
        public static readonly string TranspTransportaValue = "<transporta>";
        public static readonly string TranspRetRecord = AbstractTransformToXmlNFe400.NotaTranspRetTransp;
        public static readonly string TranspRetValue = "<retTransp>";
        public static readonly string TranspVeicTranspRecord = AbstractTransformToXmlNFe400.NotaTranspVeicTransp;
        public static readonly string TranspVeicTranspValue = "<veicTransp>";
        public static readonly string TranspReboqueRecord = AbstractTransformToXmlNFe400.NotaTranspReboque;
        public static readonly string TranspReboqueValue = "<reboque>";
        /// <summary>
        /// Balsa errors, like vagao errors, are reported against the enclosing &lt;transp&gt; group
        /// rather than a tag of their own. TranspBalsaField and TranspVagaoField give the tag name.
        /// </summary>
        public static readonly string TranspBalsaRecord = AbstractTransformToXmlNFe400.NotaTranspBalsa;
        public static readonly string TranspBalsaValue = "<transp>";
        public static readonly string TranspVolRecord = AbstractTransformToXmlNFe400.NotaTranspVol;
        public static readonly string TranspVolValue = "<vol>";
        public static readonly string TranspVolLacresRecord = AbstractTransformToXmlNFe400.NotaTranspVolLacres;
        public static readonly string TranspVolLacresValue = "<lacres>";
        public static readonly string CobrFatRecord = AbstractTransformToXmlNFe400.NotaCobrFat;
        public static readonly string CobrFatValue = "<fat>";
        public static readonly string CobrDupRecord = AbstractTransformToXmlNFe400.NotaCobrDup;
        public static readonly string CobrDupValue = "<dup>";
        /// <summary>
        /// PagRecord and DetPagRecord share the NotaDetPag code and the &lt;detPag&gt; tag, so
        /// either name reports the same record. The &lt;pag&gt; group itself uses TPagRecord, which
        /// holds NotaPag.
        /// </summary>
        public static readonly string PagRecord = AbstractTransformToXmlNFe400.NotaDetPag;
        public static readonly string PagValue = "<detPag>";
        public static readonly string DetPagRecord = AbstractTransformToXmlNFe400.NotaDetPag;
        public static readonly string DetPagValue = "<detPag>";
        public static readonly string CardRecord = AbstractTransformToXmlNFe400.NotaPagCard;
        public static readonly string CardValue = "<card>";
        public static readonly string TPagRecord = AbstractTransformToXmlNFe400.NotaPag;
        public static readonly string TPagValue = "<pag>";
        public static readonly string InfIntermedRecord = AbstractTransformToXmlNFe400.NotaInfIntermed;
        public static readonly string InfIntermedValue = "<infIntermed>";
        public static readonly string InfAdicRecord = AbstractTransformToXmlNFe400.NotaInfAdic;
        public static readonly string InfAdicValue = "<infAdic>";
        /// <summary>
        /// TranspVagao holds a record code even though it lacks the Record suffix.
        /// </summary>
        public static readonly string TranspVagao = AbstractTransformToXmlNFe400.NotaTranspVagao;
        public static readonly string TranspVagaoValue = "<transp>";
        /// <summary>
        /// These three entries name tags inside transport subgroups: vagao and balsa under
        /// &lt;transp&gt;, and nLacre under &lt;lacres&gt;.
        /// </summary>
        public static readonly string TranspVagaoField = "vagao";
        public static readonly string TranspBalsaField = "balsa";
        public static readonly string TranspVolLacresField = "nLacre";
        /// <summary>
        /// A single label naming both CNPJ and CPF, unlike FieldCNPJ, which names the CNPJ tag
        /// alone.
        /// </summary>
        public static readonly string CNPJCPF = "CNPJ/CPF";
        /// <summary>
        /// Field* entries are tag names written exactly as they appear in the XML, case included.
        /// For example, FieldInfCpl is "infCpl" and FieldUFPag is "UFPag".
        /// </summary>
        public static readonly string FieldvDif = "vDif";
        public static readonly string FieldvDevTrib = "vDevTrib";
        public static readonly string FieldvCredPres = "vCredPres";
        public static readonly string FieldCNPJ = "CNPJ";
        public static readonly string FieldxPag = "xPag";
        public static readonly string FieldxNome = "xNome";
        public static readonly string FieldxMun = "xMun";
        public static readonly string FieldxEnder = "xEnder";
        public static readonly string FieldvTroco = "vTroco";
        public static readonly string FieldvServ = "vServ";
        public static readonly string FieldvPag = "vPag";
        public static readonly string FieldvOrig = "vOrig";
        public static readonly string FieldvNFTot = "vNFTot";
        public static readonly string FieldvLiq = "vLiq";
        public static readonly string FieldvICMSRet = "vICMSRet";
        public static readonly string FieldvIBSUF = "vIBSUF";
        public static readonly string FieldvIBSSN = "vIBSSN";
        public static readonly string FieldvIBSMun = "vIBSMun";
        /// <summary>
        /// vIBSMonoReten and vIBSMonoRet are separate tags despite their shared stem, and so are
        /// their CBS counterparts below.
        /// </summary>
        public static readonly string FieldvIBSMonoReten = "vIBSMonoReten";
        public static readonly string FieldvIBSMonoRet = "vIBSMonoRet";
        public static readonly string FieldvIBSMono = "vIBSMono";
        public static readonly string FieldvIBSEstCred = "vIBSEstCred";
        public static readonly string FieldvIBS = "vIBS";
        public static readonly string FieldvDup = "vDup";
        public static readonly string FieldvDesc = "vDesc";
        public static readonly string FieldvCBSSN = "vCBSSN";
        public static readonly string FieldvCBSMonoReten = "vCBSMonoReten";
        public static readonly string FieldvCBSMonoRet = "vCBSMonoRet";
        public static readonly string FieldvCBSMono = "vCBSMono";
        public static readonly string FieldvCBSEstCred = "vCBSEstCred";
        public static readonly string FieldvCBS = "vCBS";
        public static readonly string FieldvBCRet = "vBCRet";
        public static readonly string FieldtpIntegra = "tpIntegra";
        public static readonly string FieldtPag = "tPag";
        public static readonly string FieldtBand = "tBand";
        public static readonly string FieldqVol = "qVol";
        public static readonly string FieldpesoL = "pesoL";
        public static readonly string FieldpesoB = "pesoB";
        public static readonly string FieldpICMSRet = "pICMSRet";
        public static readonly string FieldnVol = "nVol";
        public static readonly string FieldnFat = "nFat";
        public static readonly string FieldnDup = "nDup";
        public static readonly string FieldmodFrete = "modFrete";
        public static readonly string Fieldmarca = "marca";
        public static readonly string FieldinfAdFisco = "infAdFisco";
        public static readonly string FieldindPag = "indPag";
        public static readonly string Fieldesp = "esp";
        public static readonly string FielddVenc = "dVenc";
        public static readonly string FielddPag = "dPag";
        public static readonly string FieldcMunFG = "cMunFG";
        public static readonly string FieldcAut = "cAut";
        public static readonly string FieldUFPag = "UFPag";
        public static readonly string FieldUF = "UF";
        public static readonly string FieldInfCpl = "infCpl";
        public static readonly string FieldIdCadIntTran = "idCadIntTran";
        public static readonly string FieldIE = "IE";
        public static readonly string FieldCNPJReceb = "CNPJReceb";
        public static readonly string FieldCNPJPag = "CNPJPag";
        public static readonly string FieldCFOP = "CFOP";
    }

    /// <summary>
    /// Record, group and tag names of the payment-link groups (gPgto) of the NF-e 4.00 layout.
    /// </summary>
    public static class NFe400DictionaryConstants
    {
        /// <summary>
        /// gPgtoRecord and pgtoRecord both hold the NotaGPgtoVincGPgto code. Only their tags,
        /// &lt;gPgto&gt; and &lt;gPgtoVinc&gt;, tell the two apart.
        /// </summary>
        public static readonly string gPgtoRecord = AbstractTransformToXmlNFe400.NotaGPgtoVincGPgto;
        public static readonly string gPgtoValue = "<gPgto>";
        public static readonly string pgtoRecord = AbstractTransformToXmlNFe400.NotaGPgtoVincGPgto;
        public static readonly string pgtoValue = "<gPgtoVinc>";
        /// <summary>
        /// gPgtoField names nPag. The *Field entries below are tag names inside the payment-link
        /// groups.
        /// </summary>
        public static readonly string gPgtoField = "nPag";
        public static readonly string CNPJBasePSPField = "CNPJBasePSP";
        public static readonly string CNPJRecebField = "CNPJReceb";
        public static readonly string TpMeioPagtoField = "tpMeioPagto";
        public static readonly string idTransacaoField = "idTransacao";
    }
}
