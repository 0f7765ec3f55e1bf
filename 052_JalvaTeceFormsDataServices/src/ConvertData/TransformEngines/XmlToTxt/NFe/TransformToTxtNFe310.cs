/*
 * Turns an XML document into a semicolon-delimited text layout. It parses the input, keeps only
 * its NFe and protNFe elements, wraps them in a new root, deserializes the result into
 * NFeProcNFe310VO, writes two header records and passes the object to the inherited ProcessField.
 * Five static tables describe the layout: element paths mapped to record codes, choice paths,
 * field and new-line exception paths, and indices for A/B tax variants. The static constructor
 * builds these tables once, before the type is first used. Every instance then shares them through
 * overridden properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe310;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.NFe
{
    /// <summary>
    /// Supplies the layout tables to the abstract XML-to-text transform and overrides its
    /// conversion entry point. All fields are static, so instances carry no state of their own and
    /// every instance returns the same collections.
    /// </summary>
    public class TransformToTxtNFe310 : AbstractTransformXmlToTxt
    {
        /// <summary>
        /// Maps a key of the form parent.child to a record code held as a string. ICMS90 and
        /// ICMSSN900 use parent.child.field keys instead, because they are split over several
        /// records. For example, infNFe.emit maps to 2200 and its child emit.enderEmit to 2210.
        /// Keys use the default ordinal string comparer, so case matters.
        /// </summary>
        private static IDictionary<string, string> _lineMapping;
        /// <summary>
        /// Holds parent.child paths, including field-level ones such as emit.CNPJ and
        /// dest.idEstrangeiro that have no entry in the line mapping; as a List it accepts
        /// duplicates silently.
        /// </summary>
        private static List<string> _choiceLineMapping;
        /// <summary>
        /// Entries mix parent.child paths with bare element names such as PISOutr. Both forms are
        /// kept exactly as written, because this class does no matching against them itself.
        /// </summary>
        private static List<string> _fieldException;
        /// <summary>
        /// Field paths registered as new-line exceptions. ide.xJust is in both this list and the
        /// field exception list, so editing one may call for the same edit in the other.
        /// </summary>
        private static List<string> _newLinesException;
        /// <summary>
        /// Maps the A and B variant of each tax group to an index from 0 to 3, whose meaning is
        /// given by the tables written beside the entries in MapLines.
        /// </summary>
        private static Dictionary<string, int> _abFields;

        /// <summary>
        /// Each property returns the static collection itself rather than a copy, so a change made
        /// through any instance is seen by every other instance and by later conversions.
        /// </summary>
        public override IDictionary<string, string> LineMapping
        {
            get
            {
                return _lineMapping;
            }
        }

        public override List<string> ChoiceLineMapping
        {
            get
            {
                return _choiceLineMapping;
            }
        }

        public override List<string> FieldException
        {
            get
            {
                return _fieldException;
            }
        }

        public override List<string> NewLineException
        {
            get
            {
                return _newLinesException;
            }
        }

        /// <summary>
        /// Exposed as the concrete Dictionary type rather than an interface, matching the base
        /// member's declared type.
        /// </summary>
        public override Dictionary<string, int> ABFields
        {
            get
            {
                return _abFields;
            }
        }

        /// <summary>
        /// Runs once, before the type is first used. It creates every collection before calling
        /// MapLines, because MapLines writes into them and would throw NullReferenceException if
        /// they were still null.
        /// </summary>
        static TransformToTxtNFe310()
        {
            _lineMapping = new Dictionary<string, string>();
            _choiceLineMapping = new List<string>();
            _fieldException = new List<string>();
            _newLinesException = new List<string>();
            _abFields = new Dictionary<string, int>();
            MapLines();
        }

        /// <summary>
        /// Fills all five tables. The static constructor already calls it. A second call would
        /// rewrite the line mapping harmlessly, then append duplicate entries to the three lists,
        /// and finally throw ArgumentException at the first _abFields.Add because that key already
        /// exists.
        /// </summary>
        public static void MapLines()
        {
            // Uses indexer assignment rather than Add, so a repeated key replaces the earlier code
            // instead of throwing.
            _lineMapping["NFe.infNFe"] = "2000";
            _lineMapping["infNFe.ide"] = "2100";
            _lineMapping["NFref.refNFe"] = "2110";
            _lineMapping["NFref.refNF"] = "2120";
            _lineMapping["NFref.refNFP"] = "2130";
            _lineMapping["NFref.refCTe"] = "2140";
            _lineMapping["NFref.refECF"] = "2150";
            _lineMapping["ide.dhCont"] = "2180";
            _lineMapping["infNFe.emit"] = "2200";
            _lineMapping["emit.enderEmit"] = "2210";
            _lineMapping["infNFe.avulsa"] = "2250";
            _lineMapping["infNFe.dest"] = "2300";
            _lineMapping["dest.enderDest"] = "2310";
            _lineMapping["infNFe.retirada"] = "2400";
            _lineMapping["infNFe.entrega"] = "2500";
            _lineMapping["infNFe.autXML"] = "2550";
            _lineMapping["det.prod"] = "3000";
            _lineMapping["prod.DI"] = "3001";
            _lineMapping["DI.adi"] = "3002";
            _lineMapping["prod.detExport"] = "3005";
            _lineMapping["detExport.exportInd"] = "3007";
            _lineMapping["prod.veicProd"] = "3010";
            _lineMapping["prod.med"] = "3020";
            _lineMapping["prod.arma"] = "3030";
            _lineMapping["prod.comb"] = "3040";
            _lineMapping["comb.CIDE"] = "3041";
            _lineMapping["comb.encerrante"] = "3042";
            _lineMapping["prod.nRECOPI"] = "3050";
            _lineMapping["imposto.vTotTrib"] = "3090";
            _lineMapping["ICMS.ICMS00"] = "3100";
            _lineMapping["ICMS.ICMS10"] = "3103";
            _lineMapping["ICMS.ICMS20"] = "3106";
            _lineMapping["ICMS.ICMS30"] = "3110";
            _lineMapping["ICMS.ICMS40"] = "3113";
            _lineMapping["ICMS.ICMS51"] = "3116";
            _lineMapping["ICMS.ICMS60"] = "3120";
            _lineMapping["ICMS.ICMS70"] = "3123";
            // ICMS90 has no single entry. Its record code is chosen by the child field:
            // ICMS.ICMS90.orig gives 3126, modBC gives 3127 and modBCST gives 3128.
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
            // Same split as ICMS90, with one extra record: ICMSSN900 spreads over four codes, 3153
            // to 3156, keyed by orig, modBC, modBCST and pCredSN.
            _lineMapping["ICMS.ICMSSN900.orig"] = "3153";
            _lineMapping["ICMS.ICMSSN900.modBC"] = "3154";
            _lineMapping["ICMS.ICMSSN900.modBCST"] = "3155";
            _lineMapping["ICMS.ICMSSN900.pCredSN"] = "3156";
            _lineMapping["imposto.IPI"] = "3180";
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
            _lineMapping["imposto.PISSTA"] = "3240";
            _lineMapping["imposto.PISSTB"] = "3250";
            _lineMapping["COFINS.COFINSAliq"] = "3300";
            _lineMapping["COFINS.COFINSQtde"] = "3310";
            _lineMapping["COFINS.COFINSNT"] = "3320";
            _lineMapping["COFINS.COFINSOutrA"] = "3330";
            _lineMapping["COFINS.COFINSOutrB"] = "3331";
            _lineMapping["imposto.COFINSSTA"] = "3400";
            _lineMapping["imposto.COFINSSTB"] = "3401";
            _lineMapping["imposto.ICMSUFDest"] = "3450";
            _lineMapping["det.impostoDevol"] = "3500";
            _lineMapping["impostoDevol.IPI"] = "3501";
            _lineMapping["det.infAdProd"] = "3600";
            _lineMapping["total.ICMSTot"] = "4000";
            _lineMapping["total.ISSQNtot"] = "4100";
            _lineMapping["total.retTrib"] = "4200";
            _lineMapping["infNFe.transp"] = "5000";
            _lineMapping["transp.transporta"] = "5100";
            _lineMapping["transp.retTransp"] = "5200";
            _lineMapping["transp.veicTransp"] = "5300";
            _lineMapping["transp.reboque"] = "5400";
            _lineMapping["transp.vagao"] = "5500";
            _lineMapping["transp.balsa"] = "5600";
            _lineMapping["transp.vol"] = "5700";
            _lineMapping["vol.lacres"] = "5710";
            _lineMapping["cobr.fat"] = "6000";
            _lineMapping["cobr.dup"] = "6100";
            _lineMapping["infNFe.pag"] = "6500";
            _lineMapping["pag.card"] = "6550";
            _lineMapping["infNFe.infAdic"] = "7000";
            _lineMapping["infAdic.obsCont"] = "7100";
            _lineMapping["infAdic.obsFisco"] = "7200";
            _lineMapping["infAdic.procRef"] = "7300";
            _lineMapping["infNFe.exporta"] = "8000";
            _lineMapping["infNFe.compra"] = "9000";
            _lineMapping["infNFe.cana"] = "9500";
            _lineMapping["cana.forDia"] = "9510";
            _lineMapping["cana.deduc"] = "9520";
            // The only five-digit code, and the only key rooted in protNFe rather than in the NFe
            // tree.
            _lineMapping["protNFe.infProt"] = "40000";


            // Entries in this list are elements from an XML choice, where only one alternative is
            // present; a key that has no matching element is skipped and produces no empty line.
            // Key case must match the element names exactly, as in the line mapping.
            _choiceLineMapping.Add("nfeProc.versao");
            _choiceLineMapping.Add("protNFe.versao");
            _choiceLineMapping.Add("NFref.refNFe");
            _choiceLineMapping.Add("NFref.refNF");
            _choiceLineMapping.Add("NFref.refNFP");
            _choiceLineMapping.Add("refNFP.CNPJ");
            _choiceLineMapping.Add("refNFP.CPF");
            _choiceLineMapping.Add("autXML.CNPJ");
            _choiceLineMapping.Add("autXML.CPF");
            _choiceLineMapping.Add("NFref.refCTe");
            _choiceLineMapping.Add("NFref.refECF");
            _choiceLineMapping.Add("ide.nProt");
            _choiceLineMapping.Add("emit.CNPJ");
            _choiceLineMapping.Add("emit.CPF");
            _choiceLineMapping.Add("dest.CNPJ");
            _choiceLineMapping.Add("dest.CPF");
            _choiceLineMapping.Add("dest.idEstrangeiro");
            _choiceLineMapping.Add("retirada.CNPJ");
            _choiceLineMapping.Add("retirada.CPF");
            _choiceLineMapping.Add("entrega.CNPJ");
            _choiceLineMapping.Add("entrega.CPF");
            _choiceLineMapping.Add("prod.veicProd");
            _choiceLineMapping.Add("prod.med");
            _choiceLineMapping.Add("prod.arma");
            _choiceLineMapping.Add("prod.comb");
            _choiceLineMapping.Add("prod.nRECOPI");
            _choiceLineMapping.Add("prod.dynamicField");
            _choiceLineMapping.Add("imposto.ICMS");
            _choiceLineMapping.Add("imposto.IPI");
            _choiceLineMapping.Add("imposto.II");
            _choiceLineMapping.Add("imposto.ISSQN");
            _choiceLineMapping.Add("ICMS.ICMS00");
            _choiceLineMapping.Add("ICMS.ICMS10");
            _choiceLineMapping.Add("ICMS.ICMS20");
            _choiceLineMapping.Add("ICMS.ICMS30");
            _choiceLineMapping.Add("ICMS.ICMS40");
            _choiceLineMapping.Add("ICMS.ICMS51");
            _choiceLineMapping.Add("ICMS.ICMS60");
            _choiceLineMapping.Add("ICMS.ICMS70");
            _choiceLineMapping.Add("ICMS.ICMS90");
            _choiceLineMapping.Add("ICMS.ICMSPart");
            _choiceLineMapping.Add("ICMS.ICMSST");
            _choiceLineMapping.Add("ICMS.ICMSSN101");
            _choiceLineMapping.Add("ICMS.ICMSSN102");
            _choiceLineMapping.Add("ICMS.ICMSSN201");
            _choiceLineMapping.Add("ICMS.ICMSSN202");
            _choiceLineMapping.Add("ICMS.ICMSSN500");
            _choiceLineMapping.Add("ICMS.ICMSSN900");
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
            _choiceLineMapping.Add("PISST.pPIS");
            _choiceLineMapping.Add("PISST.vBC");
            _choiceLineMapping.Add("PISST.vAliqProd");
            _choiceLineMapping.Add("PISST.qBCProd");
            _choiceLineMapping.Add("COFINSST.pCOFINS");
            _choiceLineMapping.Add("COFINSST.vBC");
            _choiceLineMapping.Add("COFINSST.vAliqProd");
            _choiceLineMapping.Add("COFINSST.qBCProd");

            // ICMS60 and ICMSSN500 share the field name vICMSSTRet, so each is listed under its
            // own parent to tell them apart.
            _newLinesException.Add("ide.xJust");
            _newLinesException.Add("ICMS40.motDesICMS");
            _newLinesException.Add("ICMS60.vICMSSTRet");
            _newLinesException.Add("ICMSSN500.vICMSSTRet");

            // ide.xJust is added again below after appearing in the new-line list; List.Add keeps
            // both copies without complaint.
            _fieldException.Add("ide.msgRePrint");
            _fieldException.Add("ide.nProt");
            _fieldException.Add("ide.nProtCold");
            _fieldException.Add("ide.nRegDPEC");
            _fieldException.Add("ide.descDocOriginal");
            _fieldException.Add("ide.detCount");
            _fieldException.Add("ide.dhCont");
            _fieldException.Add("ide.dEmi");
            _fieldException.Add("ide.dSaiEnt");
            _fieldException.Add("ide.hSaiEnt");
            _fieldException.Add("ide.xJust");

            _fieldException.Add("NFref.refNFe");
            _fieldException.Add("NFref.refCTe");

            _fieldException.Add("det.infAdProd");

            _fieldException.Add("imposto.vTotTrib");
            _fieldException.Add("ICMS40.ICMS");
            // These five entries carry no parent prefix, unlike the rest of the list.
            _fieldException.Add("PISOutr");
            _fieldException.Add("IPITrib");
            _fieldException.Add("PISST");
            _fieldException.Add("COFINSOutr");
            _fieldException.Add("COFINSST");
            _fieldException.Add("transp.vagao");
            _fieldException.Add("transp.balsa");
            _fieldException.Add("prod.nRECOPI");
            _fieldException.Add("ide.nRegEPEC");

            //Especificacão de campos AB
            
            //PIS Outr
            /*
             * 0 - vPISAliq / pPISOutr
             * 0 - vPISQtde / pPISOutr 
             * 1 - vPISOutrA / vBCOutrA
             * 2 - vPISOutrB / pAliqPISOutrB
             * 3 - vPISOutrB / qBCProdPISOutrB
             * 3 - vPISOutrB / vAliqProdPISOutrB
             */
            _abFields.Add("PISOutrA", 1);
            // Dictionary.Add, unlike the indexer used for the line mapping, throws
            // ArgumentException if the same key is added twice, so every A/B key must be unique.
            _abFields.Add("PISOutrB", 3);

            //IPI Trib
            /* 
             * 0 - vIPIAliq / pIPITrib
             * 0 - vIPIQtde / pIPITrib
             * 1 - vIPITrib / vBCIPITrib
             * 3 - vIPITrib / qUnidIPITrib
             * 3 - vIPITrib / vUnidIPITrib
             */
            _abFields.Add("IPITribA", 1);
            _abFields.Add("IPITribB", 3);

            //PISST
            /*
             * 0 - vPISSTAliq / pPISST
             * 0 - vPISSTQtde / pPISST
             * 2 - vPISSTQtde / qBCProdPISST
             * 2 - vPISSTQtde / vAliqProdPISST
             */
            _abFields.Add("PISSTA", 0);
            // The ST groups use 0 and 2, while the Outr and IPI groups use 1 and 3, in line with
            // the shorter tables written for PISST and COFINSST.
            _abFields.Add("PISSTB", 2);

            //COFINS Outr
            /*
             * 0 - vCOFINSAliq / pCOFINSOutr
             * 0 - vCOFINSQtde / pCOFINSOutr
             * 1 - vCOFINSOutr / vBCCOFINSOutr
             * 3 - vCOFINSOutr / qBCProdCOFINSOutr
             * 3 - vCOFINSOutr / vAliqProdCOFINSOutr
             */
            _abFields.Add("COFINSOutrA", 1);
            _abFields.Add("COFINSOutrB", 3);

            //COFINS ST
            /*
             * 0 - vCOFINSSTAliq / pCOFINSST
             * 0 - vCOFINSSTQtde / pCOFINSST
             * 2 - vCOFINSST / qBCProdCOFINSST
             * 2 - vCOFINSST / vAliqProdCOFINSST
             */
            _abFields.Add("COFINSSTA", 0);
            _abFields.Add("COFINSSTB", 2);
        }

        /// <summary>
        /// Malformed input makes XDocument.Parse throw XmlException before anything is written.
        /// Otherwise the result is built in a single StringBuilder and returned as one string.
        /// </summary>
        public override string ConvertXmlToTxt(string xml)
        {
            XDocument xdoc = XDocument.Parse(xml);

            // Only these two elements survive; any other content of the input is dropped by the
            // rewrap below.
            XElement nfe = xdoc.FindElement("NFe");
            XElement protNfe = xdoc.FindElement("protNFe");

            // Concatenating an XElement uses its ToString, which yields its XML markup. A null
            // lookup result adds nothing, leaving the wrapper without that part. The same root
            // name, nfceProc, is passed to ProcessField below.
            xml = "<nfceProc>" + nfe + protNfe + "</nfceProc>";

            // The direct cast throws InvalidCastException if Deserialize returns another type.
            // nfeProcVO.NFe.infNFe must be non-null for the header line that follows.
            NFeProcNFe310VO nfeProcVO = (NFeProcNFe310VO)xml.Deserialize(typeof(NFeProcNFe310VO));
            StringBuilder retString = new StringBuilder();
            retString.Append(@"0000;" + nfeProcVO.NFe.infNFe.versao + ";ENVIO");
            retString.AppendLine();
            // No line break is appended after record 1000 here, so whatever ProcessField appends
            // next follows it directly in the same builder.
            retString.Append("1000;000000000000001");
            // Hands the whole object graph to the inherited ProcessField, together with the root
            // type and the wrapper name nfceProc. Its third and fourth arguments start out as
            // empty strings.
            this.ProcessField(typeof(NFeProcNFe310VO), "nfceProc", string.Empty, string.Empty, nfeProcVO, retString);
            
            // ToString copies the accumulated text, so clearing the builder afterwards leaves the
            // returned string intact.
            string retStr = retString.ToString();

            // Setting Length to 0 empties the builder and nulling the local drops this method's
            // reference to it; neither changes retStr.
            retString.Length = 0;
            retString = null;

            return retStr;
        }
    }
}
