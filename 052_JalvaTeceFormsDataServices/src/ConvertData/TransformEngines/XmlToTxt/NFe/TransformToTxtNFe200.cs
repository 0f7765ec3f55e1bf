/*
 * Turns an NF-e XML document into semicolon-separated text records. The static constructor builds
 * five lookup tables once per type and fills them through MapLines. The instance properties expose
 * those shared tables to the inherited ProcessField routine. ConvertXmlToTxt keeps only the NFe
 * and protNFe elements and rewraps them under a root named nfeProc. It deserializes that into
 * NFeProcNFe200VO, writes two header records, and passes the object and the StringBuilder to
 * ProcessField. Keys name XML elements as "parent.child", and line-mapping values are record codes
 * such as "2100".
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.NFe
{
    /// <summary>
    /// Responsável por transformar um xml de Nota Fiscal Eletrônica versão 2.00 ou versão 3.10 em um conjunto de dados em formato Texto
    /// </summary>
    public class TransformToTxtNFe200 : AbstractTransformXmlToTxt
    {
        /// <summary>
        /// Lista que contém a descrição dos campos permitidos pela versão 2.00 e 3.10 da Nota Fiscal Eletrônica
        /// </summary>
        private static IDictionary<string, string> _lineMapping;

        /// <summary>
        /// Lista que contém a descrição dos campos que disputam uma mesma linha na Nota Fiscal Eletrônica
        /// </summary>
        private static List<string> _choiceLineMapping;

        /// <summary>
        /// Lista que contém os campos que não devem ser mapeados na Nota Fiscal Eletrônica
        /// </summary>
        private static List<string> _fieldException;

        /// <summary>
        /// Lista que contém os campos que iniciam uma nova linha na Nota Fiscal Eletrônica
        /// </summary>
        private static List<string> _newLinesException;

        /// <summary>
        /// Dicionario que contem os campos que iniciam um grupo onde existe as opções A e B que disputam uma mesma linha na Nota Fiscal Eletrônica
        /// </summary>
        private static Dictionary<string, int> _abFields;

        /// <summary>
        /// Instancia que contém o LineMapping
        /// </summary>
        public override IDictionary<string, string> LineMapping => _lineMapping;

        /// <summary>
        /// Instancia que contém o ChoiceLineMapping
        /// </summary>
        public override List<string> ChoiceLineMapping => _choiceLineMapping;

        /// <summary>
        /// Instancia que contém o FieldException
        /// </summary>
        public override List<string> FieldException => _fieldException;

        /// <summary>
        /// Instancia que contém o NewLineException
        /// </summary>
        public override List<string> NewLineException => _newLinesException;

        /// <summary>
        /// Instancia que contém o abFields
        /// </summary>
        public override Dictionary<string, int> ABFields => _abFields;

        /// <summary>
        /// COnstrutor da Classe que mapeia os campos da versão 2.00 e 3.10 da Nota Fiscal Eletrônica
        /// </summary>
        static TransformToTxtNFe200()
        {
            // The tables are static, so every instance shares one copy. The static constructor
            // runs once, before the type is first used, which guarantees the collections exist
            // before any override hands them out.
            _lineMapping = new Dictionary<string, string>();
            _choiceLineMapping = new List<string>();
            _fieldException = new List<string>();
            _newLinesException = new List<string>();
            _abFields = new Dictionary<string, int>();

            // MapLines writes into the five collections, so it must run after they are created; in
            // the reverse order it would hit null fields. Because it is public, a second call
            // would append duplicate list entries, and _abFields.Add would throw ArgumentException
            // on its first repeated key.
            MapLines();
        }

        /// <summary>
        /// Mapeamento das linhas do TXT que geram a Nota Fiscal Eletrônica 2.00 e 3.10
        /// </summary>
        public static void MapLines()
        {
            // The indexer is used here, so a repeated key overwrites the earlier value instead of
            // throwing. Each key joins a parent element and a child element, for example
            // "infNFe.ide" maps to record "2100" and "emit.enderEmit" to "2210".
            _lineMapping["NFe.infNFe"] = "2000";

            _lineMapping["infNFe.ide"] = "2100";

            // Each kind of referenced document under NFref gets its own record code, running from
            // 2110 to 2150 in steps of 10.
            _lineMapping["NFref.refNFe"] = "2110";

            _lineMapping["NFref.refNF"] = "2120";

            _lineMapping["NFref.refNFP"] = "2130";

            _lineMapping["NFref.refCTe"] = "2140";

            _lineMapping["NFref.refECF"] = "2150";

            // This key is also added to _fieldException further down, so both tables hold it.
            _lineMapping["ide.dhCont"] = "2180";

            _lineMapping["infNFe.emit"] = "2200";

            _lineMapping["emit.enderEmit"] = "2210";

            _lineMapping["infNFe.avulsa"] = "2250";

            _lineMapping["infNFe.dest"] = "2300";

            _lineMapping["dest.enderDest"] = "2310";

            _lineMapping["infNFe.retirada"] = "2400";

            _lineMapping["infNFe.entrega"] = "2500";

            _lineMapping["det.prod"] = "3000";

            _lineMapping["prod.DI"] = "3001";

            _lineMapping["DI.adi"] = "3002";

            _lineMapping["prod.veicProd"] = "3010";

            _lineMapping["prod.med"] = "3020";

            _lineMapping["prod.arma"] = "3030";

            _lineMapping["prod.comb"] = "3040";

            _lineMapping["comb.CIDE"] = "3041";

            _lineMapping["imposto.vTotTrib"] = "3090";

            // Each ICMS tax situation has its own record, mostly spaced three codes apart: ICMS00
            // is 3100, ICMS10 is 3103, ICMS20 is 3106.
            _lineMapping["ICMS.ICMS00"] = "3100";

            _lineMapping["ICMS.ICMS10"] = "3103";

            _lineMapping["ICMS.ICMS20"] = "3106";

            _lineMapping["ICMS.ICMS30"] = "3110";

            _lineMapping["ICMS.ICMS40"] = "3113";

            // This maps a single field of ICMS40 to a separate record, 3114, rather than a whole
            // group. It is also listed in _fieldException below.
            _lineMapping["ICMS40.vICMS"] = "3114";

            _lineMapping["ICMS.ICMS51"] = "3116";

            _lineMapping["ICMS.ICMS60"] = "3120";

            _lineMapping["ICMS60.vBCSTRet"] = "3121";

            _lineMapping["ICMS.ICMS70"] = "3123";

            // These keys have three parts. One ICMS90 group is spread over consecutive records,
            // 3126 to 3128, each keyed by the field where that record begins. ICMSSN900 follows
            // the same pattern from 3153 to 3156.
            _lineMapping["ICMS.ICMS90.orig"] = "3126";

            _lineMapping["ICMS.ICMS90.modBC"] = "3127";

            _lineMapping["ICMS.ICMS90.modBCST"] = "3128";

            _lineMapping["ICMS.ICMSPart"] = "3130";

            _lineMapping["ICMS.ICMSST"] = "3133";

            _lineMapping["ICMS.ICMSSN101"] = "3136";

            _lineMapping["ICMS.ICMSSN102"] = "3140";

            _lineMapping["ICMS.ICMSSN201"] = "3143";

            _lineMapping["ICMS.ICMSSN202"] = "3146";

            _lineMapping["ICMS.ICMSSN500"] = "3150";

            _lineMapping["ICMSSN500.vBCSTRet"] = "3151";

            _lineMapping["ICMS.ICMSSN900.orig"] = "3153";

            _lineMapping["ICMS.ICMSSN900.modBC"] = "3154";

            _lineMapping["ICMS.ICMSSN900.modBCST"] = "3155";

            _lineMapping["ICMS.ICMSSN900.pCredSN"] = "3156";

            _lineMapping["imposto.IPI"] = "3180";

            // The A and B suffixes match keys in _abFields, so the same tax group can be written
            // as record 3181 or 3182.
            _lineMapping["IPI.IPITribA"] = "3181";

            _lineMapping["IPI.IPITribB"] = "3182";

            _lineMapping["IPI.IPINT"] = "3190";

            _lineMapping["imposto.II"] = "3195";

            _lineMapping["imposto.ISSQN"] = "3197";

            _lineMapping["PIS.PISAliq"] = "3200";

            _lineMapping["PIS.PISQtde"] = "3210";

            _lineMapping["PIS.PISNT"] = "3220";

            _lineMapping["PIS.PISOutrA"] = "3230";

            _lineMapping["PIS.PISOutrB"] = "3231";

            // PIS ST is keyed under imposto, not under PIS. Its A and B forms, 3240 and 3250, pair
            // with the PISSTA and PISSTB entries in _abFields.
            _lineMapping["imposto.PISSTA"] = "3240";

            _lineMapping["imposto.PISSTB"] = "3250";

            _lineMapping["COFINS.COFINSAliq"] = "3300";

            _lineMapping["COFINS.COFINSQtde"] = "3310";

            _lineMapping["COFINS.COFINSNT"] = "3320";

            _lineMapping["COFINS.COFINSOutrA"] = "3330";

            _lineMapping["COFINS.COFINSOutrB"] = "3331";

            _lineMapping["imposto.COFINSSTA"] = "3400";

            _lineMapping["imposto.COFINSSTB"] = "3401";

            _lineMapping["det.infAdProd"] = "3600";

            _lineMapping["total.ICMSTot"] = "4000";

            _lineMapping["total.ISSQNtot"] = "4100";

            _lineMapping["total.retTrib"] = "4200";

            _lineMapping["infNFe.transp"] = "5000";

            _lineMapping["transp.transporta"] = "5100";

            _lineMapping["transp.retTransp"] = "5200";

            _lineMapping["transp.veicTransp"] = "5300";

            _lineMapping["transp.reboque"] = "5400";

            // vagao and balsa receive record codes here. They are also added to both
            // _choiceLineMapping and _fieldException.
            _lineMapping["transp.vagao"] = "5500";

            _lineMapping["transp.balsa"] = "5600";

            _lineMapping["transp.vol"] = "5700";

            _lineMapping["vol.lacres"] = "5710";

            _lineMapping["cobr.fat"] = "6000";

            _lineMapping["cobr.dup"] = "6100";

            _lineMapping["infNFe.infAdic"] = "7000";

            _lineMapping["infAdic.obsCont"] = "7100";

            _lineMapping["infAdic.obsFisco"] = "7200";

            _lineMapping["infAdic.procRef"] = "7300";

            _lineMapping["infNFe.exporta"] = "8000";

            _lineMapping["infNFe.compra"] = "9000";

            _lineMapping["infNFe.cana"] = "9500";

            _lineMapping["cana.forDia"] = "9510";

            _lineMapping["cana.deduc"] = "9520";

            // The protocol block uses a five-digit code, 40000, so it sorts apart from every
            // four-digit NF-e record above.
            _lineMapping["protNFe.infProt"] = "40000";

            // Choice entries use the same "parent.child" form as the line mapping. Because a List
            // accepts duplicates, each key is added only once here to keep the table free of
            // repeats.
            _choiceLineMapping.Add("nfeProc.versao");

            _choiceLineMapping.Add("protNFe.versao");

            _choiceLineMapping.Add("NFref.refNFe");

            _choiceLineMapping.Add("NFref.refNF");

            _choiceLineMapping.Add("NFref.refNFP");

            _choiceLineMapping.Add("refNFP.CNPJ");

            _choiceLineMapping.Add("refNFP.CPF");

            _choiceLineMapping.Add("NFref.refCTe");

            _choiceLineMapping.Add("NFref.refECF");


            _choiceLineMapping.Add("ide.nProt");

            // CNPJ and CPF are listed as a pair for each party: emit, dest, retirada, entrega and
            // transporta.
            _choiceLineMapping.Add("emit.CNPJ");

            _choiceLineMapping.Add("emit.CPF");

            _choiceLineMapping.Add("dest.CNPJ");

            _choiceLineMapping.Add("dest.CPF");

            // retirada.CNPJ 2400
            _choiceLineMapping.Add("retirada.CNPJ");

            // retirada.CPF 2400
            _choiceLineMapping.Add("retirada.CPF");

            // entrega.CNPJ 2500
            _choiceLineMapping.Add("entrega.CNPJ");

            // entrega.CPF 2500
            _choiceLineMapping.Add("entrega.CPF");

            _choiceLineMapping.Add("det.veicProd");

            _choiceLineMapping.Add("det.med");

            _choiceLineMapping.Add("det.arma");

            _choiceLineMapping.Add("det.comb");

            _choiceLineMapping.Add("prod.dynamicField");

            // These keys name the tax groups under imposto themselves, while the ICMS.* entries
            // below name the individual situations inside the ICMS group.
            _choiceLineMapping.Add("imposto.ICMS");

            _choiceLineMapping.Add("imposto.IPI");

            _choiceLineMapping.Add("imposto.II");

            _choiceLineMapping.Add("imposto.ISSQN");

            // CST: 00
            _choiceLineMapping.Add("ICMS.ICMS00");

            // CST: 10
            _choiceLineMapping.Add("ICMS.ICMS10");

            // CST: 20
            _choiceLineMapping.Add("ICMS.ICMS20");

            // CST: 30
            _choiceLineMapping.Add("ICMS.ICMS30");

            // CST: 40 - 41 - 50
            _choiceLineMapping.Add("ICMS.ICMS40");

            // CST: 51
            _choiceLineMapping.Add("ICMS.ICMS51");

            // CST: 60
            _choiceLineMapping.Add("ICMS.ICMS60");

            // CST: 70
            _choiceLineMapping.Add("ICMS.ICMS70");

            // CST: 90
            _choiceLineMapping.Add("ICMS.ICMS90");

            // CST: PART
            _choiceLineMapping.Add("ICMS.ICMSPart");

            // CST: ST
            _choiceLineMapping.Add("ICMS.ICMSST");

            // CST: ICMSSN101
            _choiceLineMapping.Add("ICMS.ICMSSN101");

            // CST: ICMSSN102
            _choiceLineMapping.Add("ICMS.ICMSSN102");

            // CST: ICMSSN201
            _choiceLineMapping.Add("ICMS.ICMSSN201");

            // CST: ICMSSN202
            _choiceLineMapping.Add("ICMS.ICMSSN202");

            // CST: ICMSSN500
            _choiceLineMapping.Add("ICMS.ICMSSN500");

            // CST: ICMSSN900
            _choiceLineMapping.Add("ICMS.ICMSSN900");

            // IPITrib and IPINT each list the same four fields, vBC, pIPI, qUnid and vUnid.
            _choiceLineMapping.Add("IPITrib.vBC");

            _choiceLineMapping.Add("IPITrib.pIPI");

            _choiceLineMapping.Add("IPITrib.qUnid");

            _choiceLineMapping.Add("IPITrib.vUnid");

            _choiceLineMapping.Add("IPI.IPINT");

            _choiceLineMapping.Add("IPINT.vBC");

            _choiceLineMapping.Add("IPINT.pIPI");

            _choiceLineMapping.Add("IPINT.qUnid");

            _choiceLineMapping.Add("IPINT.vUnid");

            _choiceLineMapping.Add("COFINS.COFINSAliq");

            _choiceLineMapping.Add("COFINS.COFINSQtde");

            _choiceLineMapping.Add("COFINS.COFINSNT");

            _choiceLineMapping.Add("COFINS.COFINSOutr");

            _choiceLineMapping.Add("COFINSOutr.vBC");

            _choiceLineMapping.Add("COFINSOutr.pCOFINS");

            _choiceLineMapping.Add("COFINSOutr.qBCProd");

            _choiceLineMapping.Add("COFINSOutr.vAliqProd");

            // The PISOutr fields are added in a different order than the COFINSOutr fields above.
            // A List keeps insertion order, but a membership lookup does not depend on it.
            _choiceLineMapping.Add("PISOutr.pPIS");

            _choiceLineMapping.Add("PISOutr.vBC");

            _choiceLineMapping.Add("PISOutr.vAliqProd");

            _choiceLineMapping.Add("PISOutr.qBCProd");

            _choiceLineMapping.Add("transporta.CNPJ");

            _choiceLineMapping.Add("transporta.CPF");

            _choiceLineMapping.Add("transp.veicTransp");

            _choiceLineMapping.Add("transp.reboque");

            _choiceLineMapping.Add("transp.vagao");

            _choiceLineMapping.Add("transp.balsa");

            _choiceLineMapping.Add("PISST.vBC");

            _choiceLineMapping.Add("PISST.pPIS");

            _choiceLineMapping.Add("PISST.qBCProd");

            _choiceLineMapping.Add("PISST.vAliqProd");

            _choiceLineMapping.Add("COFINSST.vBC");

            _choiceLineMapping.Add("COFINSST.pCOFINS");

            _choiceLineMapping.Add("COFINSST.qBCProd");

            _choiceLineMapping.Add("COFINSST.vAliqProd");


            // ide.xJust
            _newLinesException.Add("ide.xJust");

            // ICMS40
            _newLinesException.Add("ICMS40.motDesICMS");

            // ICMS60
            _newLinesException.Add("ICMS60.vICMSSTRet");

            // ICMSSN500
            _newLinesException.Add("ICMSSN500.vICMSSTRet");




            // Field exceptions mix keys that appear nowhere else with keys also present in
            // _lineMapping or _choiceLineMapping, such as ide.nProt, NFref.refNFe and
            // det.infAdProd. Which table takes precedence for such a key is decided by
            // ProcessField.
            _fieldException.Add("ide.msgRePrint");

            _fieldException.Add("ide.nProt");

            _fieldException.Add("ide.nProtCold");

            _fieldException.Add("ide.nRegDPEC");

            _fieldException.Add("ide.descDocOriginal");

            _fieldException.Add("ide.dhCont");

            _fieldException.Add("ide.xJust");

            _fieldException.Add("NFref.refNFe");

            _fieldException.Add("NFref.refCTe");

            _fieldException.Add("det.infAdProd");

            _fieldException.Add("imposto.vTotTrib");

            _fieldException.Add("ICMS40.vICMS");

            _fieldException.Add("ICMS40.motDesICMS");

            _fieldException.Add("ICMS60.vBCSTRet");

            _fieldException.Add("ICMS60.vICMSSTRet");

            _fieldException.Add("ICMSSN500.vBCSTRet");

            _fieldException.Add("ICMSSN500.vICMSSTRet");

            // These five entries are bare group names with no parent part. They match the stems of
            // the A/B keys in _abFields, for example PISOutr against PISOutrA and PISOutrB.
            _fieldException.Add("PISOutr");

            _fieldException.Add("IPITrib");

            _fieldException.Add("PISST");

            _fieldException.Add("COFINSOutr");

            _fieldException.Add("COFINSST");

            _fieldException.Add("transp.vagao");

            _fieldException.Add("transp.balsa");

            _fieldException.Add("ide.nRegEPEC");

            // Dictionary.Add throws on a duplicate key, so each name may appear only once. The
            // values run from 0 to 3, and each A/B pair differs by 2: PISOutrA is 1 and PISOutrB
            // is 3, PISSTA is 0 and PISSTB is 2.
            _abFields.Add("PISOutrA", 1);

            _abFields.Add("PISOutrB", 3);

            _abFields.Add("IPITribA", 1);

            _abFields.Add("IPITribB", 3);

            _abFields.Add("PISSTA", 0);

            _abFields.Add("PISSTB", 2);

            _abFields.Add("COFINSOutrA", 1);

            _abFields.Add("COFINSOutrB", 3);

            _abFields.Add("COFINSSTA", 0);

            _abFields.Add("COFINSSTB", 2);
        }

        /// <summary>
        /// Função que converte um XML de Nota Fiscal Eletrônica em um conjunto de dados em formato Texto
        /// </summary>
        /// <param name="xml"></param>
        /// <returns>string</returns>
        public override string ConvertXmlToTxt(string xml)
        {
            // XDocument.Parse throws XmlException on malformed text and ArgumentNullException on a
            // null string, so bad input stops here before any output is built.
            var xDoc = XDocument.Parse(xml);

            // With the null-conditional operator, a missing element yields null, and null
            // interpolates as an empty string. An input without protNFe therefore becomes a root
            // holding only NFe.
            var NFeProc = xDoc.FindElement("NFe")?.ToString();
            var ProtNFeProc = xDoc.FindElement("protNFe")?.ToString();

            // Any outer envelope is dropped, and only these two elements are rebuilt under a root
            // named nfeProc. The deserializer then sees the same shape whether the input held a
            // bare NFe or a full processed document.
            xml = $"<nfeProc>{NFeProc}{ProtNFeProc}</nfeProc>";

            // Deserialize returns an object, so the cast fixes the type. If the input had no NFe
            // element, nfeProc200.NFe can be null, and the next Append would throw
            // NullReferenceException.
            var nfeProc200 = (NFeProcNFe200VO)xml.Deserialize(typeof(NFeProcNFe200VO));

            var txt = new StringBuilder();
            // Record 0000 takes its version from infNFe.versao in the document, not from a
            // constant, so the header reports whatever version the XML declares. Unlike the 1.10
            // converter, no trailing semicolon follows ENVIO here.
            txt.Append($"0000;{nfeProc200.NFe.infNFe.versao};ENVIO");
            txt.AppendLine();
            // No AppendLine follows this record, so whatever ProcessField writes first continues
            // on this same line right after the number.
            txt.Append("1000;000000000000001");

            // ProcessField receives the declared root type, the root name "nfeProc" and two empty
            // strings as the starting context. It also receives the deserialized object and the
            // same builder, which it appends to.
            ProcessField(typeof(NFeProcNFe200VO), "nfeProc", string.Empty, string.Empty, nfeProc200, txt);

            var response = txt.ToString();

            // The response string is copied out first, so resetting Length to 0 clears the buffer
            // without affecting the result. Setting txt to null only clears the local variable.
            txt.Length = 0;
            txt = null;

            return response;
        }
    }
}
