/*
 * Converts a CTe 1.04 XML document into semicolon-separated text records. ConvertXmlToTxt extracts
 * the CTe and protCTe elements, wraps them under one root, and deserializes the result into a
 * CTeProcCTe104VO. It writes three fixed header records, then passes the model and the
 * StringBuilder to the inherited ProcessField, and returns the builder's text. The static
 * constructor fills the lookup tables once through MapLines. Overridden properties expose those
 * tables to the base class, so every instance shares the same collections. Table keys join element
 * names with a dot, and line mapping values are five-digit record codes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.CTe
{
    /// <summary>
    /// Class TransformToTxtCTe104.
    /// </summary>
    public class TransformToTxtCTe104 :
    JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.AbstractTransformXmlToTxt
    {
        /// <summary>
        /// The line mapping
        /// </summary>
        private static IDictionary<string, string> _lineMapping;
        /// <summary>
        /// The choice line mapping
        /// </summary>
        private static List<string> _choiceLineMapping;
        /// <summary>
        /// The field exception
        /// </summary>
        private static List<string> _fieldException;
        /// <summary>
        /// The new lines exception
        /// </summary>
        private static List<string> _newLinesException;
        /// <summary>
        /// The ab fields
        /// </summary>
        private static Dictionary<string, int> _abFields;

        /// <summary>
        /// Gets the line mapping.
        /// </summary>
        /// <value>
        /// The line mapping.
        /// </value>
        public override IDictionary<string, string> LineMapping { get { return _lineMapping; } }

        /// <summary>
        /// Gets the choice line mapping.
        /// </summary>
        /// <value>
        /// The choice line mapping.
        /// </value>
        public override List<string> ChoiceLineMapping { get { return _choiceLineMapping; } }

        /// <summary>
        /// Gets the field exception.
        /// </summary>
        /// <value>
        /// The field exception.
        /// </value>
        public override List<string> FieldException { get { return _fieldException; } }

        /// <summary>
        /// Gets the new line exception.
        /// </summary>
        /// <value>
        /// The new line exception.
        /// </value>
        public override List<string> NewLineException { get { return _newLinesException; } }

        /// <summary>
        /// Gets the ab fields.
        /// </summary>
        /// <value>
        /// The ab fields.
        /// </value>
        public override Dictionary<string, int> ABFields { get { return _abFields; } }

        /// <summary>
        /// Initializes the <see cref="TransformToTxtCTe104"/> class.
        /// </summary>
        static TransformToTxtCTe104()
        {
            // Runs once, before the class is first used. Every collection must exist before
            // MapLines runs, because MapLines only writes into these fields and a null one would
            // throw a NullReferenceException.
            _lineMapping = new Dictionary<string, string>();
            _choiceLineMapping = new List<string>();
            _fieldException = new List<string>();
            _newLinesException = new List<string>();
            // MapLines adds nothing to _abFields, so ABFields returns an empty dictionary for this
            // layout.
            _abFields = new Dictionary<string, int>();

            // MapLines is public and can be called again. The dictionary entries are set through
            // the indexer and are simply overwritten, but the three lists use Add, so each list
            // would gain a second copy of every entry.
            MapLines();
        }

        /// <summary>
        /// Maps the lines.
        /// </summary>
        public static void MapLines()
        {
            //Layout Txt CTe 1.04     

            #region tags

            _lineMapping["CTe.infCte"] = "11000";
            // Each key is a parent element name and a child element name joined by a dot, and the
            // value is that child's record code. The same child under a different parent needs its
            // own key: infNF maps to 12120 under rem and to 18123 under infDoc.
            _lineMapping["infCte.ide"] = "11100";
            _lineMapping["ide.toma03"] = "11110";
            // Indexer assignment replaces an existing key instead of throwing. If a key were
            // repeated, only its last code would be kept.
            _lineMapping["ide.toma4"] = "11120";
            _lineMapping["toma4.enderToma"] = "11121";
            _lineMapping["ide.dhCont"] = "11200";
            _lineMapping["infCte.compl"] = "11300";
            _lineMapping["compl.fluxo"] = "11310";
            _lineMapping["fluxo.pass"] = "11311";
            // The Entrega children below are also listed as choices further down; Entrega itself,
            // under compl, is not.
            _lineMapping["compl.Entrega"] = "11320";
            _lineMapping["Entrega.semData"] = "11321";
            _lineMapping["Entrega.comData"] = "11322";
            _lineMapping["Entrega.noPeriodo"] = "11323";
            _lineMapping["Entrega.semHora"] = "11327";
            _lineMapping["Entrega.comHora"] = "11328";
            _lineMapping["Entrega.noInter"] = "11329";
            _lineMapping["compl.ObsCont"] = "11340";
            _lineMapping["compl.ObsFisco"] = "11350";

            _lineMapping["infCte.emit"] = "12000";
            _lineMapping["emit.enderEmit"] = "12010";

            _lineMapping["infCte.rem"] = "12100";
            _lineMapping["rem.enderReme"] = "12110";
            _lineMapping["rem.infNF"] = "12120";
            _lineMapping["infNF.locRet"] = "12121";
            _lineMapping["rem.infNFe"] = "12130";
            _lineMapping["rem.infOutros"] = "12140";

            _lineMapping["infCte.exped"] = "12200";
            _lineMapping["exped.enderExped"] = "12210";

            _lineMapping["infCte.receb"] = "12300";
            _lineMapping["receb.enderReceb"] = "12310";

            _lineMapping["infCte.dest"] = "12400";
            _lineMapping["dest.enderDest"] = "12410";
            _lineMapping["dest.locEnt"] = "12420";

            _lineMapping["infCte.vPrest"] = "13000";
            _lineMapping["vPrest.Comp"] = "13110";

            _lineMapping["infCte.imp"] = "14000";
            // Every ICMS.* key here is also in the choice list. The same element names appear
            // again under ICMSComp with 24xxx codes, so the parent name alone decides which block
            // a tax group goes to.
            _lineMapping["ICMS.ICMS00"] = "14100";
            _lineMapping["ICMS.ICMS20"] = "14120";
            _lineMapping["ICMS.ICMS45"] = "14145";
            _lineMapping["ICMS.ICMS60"] = "14160";
            _lineMapping["ICMS.ICMS90"] = "14190";
            _lineMapping["ICMS.ICMSOutraUF"] = "14200";
            _lineMapping["ICMS.ICMSSN"] = "14210";
            // imp.vTotTrib has a record code here and is also listed as a field exception below,
            // so one name can sit in both tables.
            _lineMapping["imp.vTotTrib"] = "14300";

            // infCTeNorm, infCteComp and infCteAnu under infCte are all listed as choices as well.
            _lineMapping["infCte.infCTeNorm"] = "15000";
            _lineMapping["infCTeNorm.infCarga"] = "15100";
            _lineMapping["infCarga.infQ"] = "15110";
            _lineMapping["infCTeNorm.contQt"] = "15200";
            _lineMapping["contQt.lacContQt"] = "15210";
            _lineMapping["infCTeNorm.docAnt"] = "15300";
            _lineMapping["docAnt.emiDocAnt"] = "15310";
            _lineMapping["emiDocAnt.idDocAnt"] = "15320";
            _lineMapping["idDocAnt.idDocAntPap"] = "15321";
            _lineMapping["idDocAnt.idDocAntEle"] = "15322";
            _lineMapping["infCTeNorm.seg"] = "15400";
            _lineMapping["infCTeNorm.infModal"] = "15900";

            // Each of the five infModal children (rodo, aereo, aquav, ferrov, duto) starts its own
            // block of codes and is also listed as a choice.
            _lineMapping["infModal.rodo"] = "16000";
            _lineMapping["rodo.occ"] = "16200";
            _lineMapping["occ.emiOcc"] = "16210";
            _lineMapping["rodo.valePed"] = "16300";
            _lineMapping["rodo.veic"] = "16400";
            _lineMapping["veic.prop"] = "16410";
            _lineMapping["rodo.lacRodo"] = "16500";
            _lineMapping["rodo.moto"] = "16600";

            _lineMapping["infModal.aereo"] = "17000";
            _lineMapping["aereo.tarifa"] = "17100";
            _lineMapping["aereo.natCarga"] = "17200";
            _lineMapping["natCarga.cInfManu"] = "17210";
            _lineMapping["natCarga.cIMP"] = "17220";

            _lineMapping["infModal.aquav"] = "18000";
            _lineMapping["aquav.balsa"] = "18050";
            _lineMapping["aquav.detCont"] = "18100";
            _lineMapping["detCont.lacre"] = "18110";
            _lineMapping["detCont.infDoc"] = "18120";
            // These keys use only the immediate parent infDoc, so the codes 18123 and 18126 apply
            // to any infNF or infNFe whose parent element is infDoc.
            _lineMapping["infDoc.infNF"] = "18123";
            _lineMapping["infDoc.infNFe"] = "18126";

            _lineMapping["infModal.ferrov"] = "19000";
            _lineMapping["ferrov.trafMut"] = "19050";
            _lineMapping["ferrov.ferroEnv"] = "19100";
            _lineMapping["ferroEnv.enderFerro"] = "19110";
            _lineMapping["ferrov.detVag"] = "19300";
            _lineMapping["detVag.lacDetVag"] = "19310";
            _lineMapping["detVag.contVag"] = "19320";
            _lineMapping["detVag.ratVag"] = "19330";
            _lineMapping["ratVag.ratNF"] = "19332";
            _lineMapping["ratVag.ratNFe"] = "19336";

            _lineMapping["infModal.duto"] = "20000";

            _lineMapping["infCTeNorm.peri"] = "21000";
            _lineMapping["infCTeNorm.veicNovos"] = "22000";
            _lineMapping["infCTeNorm.cobr"] = "22050";
            _lineMapping["cobr.fat"] = "22052";
            _lineMapping["cobr.dup"] = "22056";
            _lineMapping["infCTeNorm.infCteSub"] = "22100";
            _lineMapping["infCteSub.tomaICMS"] = "22110";
            _lineMapping["tomaICMS.refNFe"] = "22111";
            _lineMapping["tomaICMS.refNF"] = "22112";
            _lineMapping["tomaICMS.refCte"] = "22113";
            _lineMapping["infCteSub.tomaNaoICMS"] = "22120";

            _lineMapping["infCte.infCteComp"] = "23000";
            _lineMapping["infCteComp.vPresComp"] = "23100";
            _lineMapping["vPresComp.compComp"] = "23110";
            _lineMapping["infCteComp.impComp"] = "24000";
            // ICMSComp mirrors the ICMS keys above. Only the parent part of the key differs, which
            // gives the same tax group names their own 24xxx codes.
            _lineMapping["ICMSComp.ICMS00"] = "24100";
            _lineMapping["ICMSComp.ICMS20"] = "24120";
            _lineMapping["ICMSComp.ICMS45"] = "24145";
            _lineMapping["ICMSComp.ICMS60"] = "24160";
            _lineMapping["ICMSComp.ICMS90"] = "24190";
            _lineMapping["ICMSComp.ICMSOutraUF"] = "24200";
            _lineMapping["ICMSComp.ICMSSN"] = "24210";
            _lineMapping["impComp.vTotTrib"] = "24300";

            _lineMapping["infCte.infCteAnu"] = "25000";

            // protCTe.infProt is the only mapping outside the CTe tree. Its element comes from the
            // protCTe fragment that ConvertXmlToTxt places after CTe.
            _lineMapping["protCTe.infProt"] = "40000";

            #endregion
            #region choices

            // Entries here name elements that sit in a choice with others; "ide.toma3" differs
            // from the "ide.toma03" mapping key.
            _choiceLineMapping.Add("ide.toma3");
            _choiceLineMapping.Add("ide.toma4");
            _choiceLineMapping.Add("toma4.CNPJ");
            _choiceLineMapping.Add("toma4.CPF");
            // The Entrega entries also have line mappings. A choice name does not need one, as
            // toma4.CNPJ and toma4.CPF show.
            _choiceLineMapping.Add("Entrega.semData");
            _choiceLineMapping.Add("Entrega.comData");
            _choiceLineMapping.Add("Entrega.noPeriodo");
            _choiceLineMapping.Add("Entrega.semHora");
            _choiceLineMapping.Add("Entrega.comHora");
            _choiceLineMapping.Add("Entrega.noInter");
            _choiceLineMapping.Add("rem.CNPJ");
            _choiceLineMapping.Add("rem.CPF");
            _choiceLineMapping.Add("rem.infNF");
            _choiceLineMapping.Add("rem.infNFe");
            _choiceLineMapping.Add("rem.infOutros");
            _choiceLineMapping.Add("locRet.CNPJ");
            _choiceLineMapping.Add("locRet.CPF");
            _choiceLineMapping.Add("exped.CNPJ");
            _choiceLineMapping.Add("exped.CPF");
            _choiceLineMapping.Add("receb.CNPJ");
            _choiceLineMapping.Add("receb.CPF");
            _choiceLineMapping.Add("dest.CNPJ");
            _choiceLineMapping.Add("dest.CPF");
            _choiceLineMapping.Add("locEnt.CNPJ");
            _choiceLineMapping.Add("locEnt.CPF");
            _choiceLineMapping.Add("ICMS.ICMS00");
            _choiceLineMapping.Add("ICMS.ICMS20");
            _choiceLineMapping.Add("ICMS.ICMS45");
            _choiceLineMapping.Add("ICMS.ICMS60");
            _choiceLineMapping.Add("ICMS.ICMS90");
            _choiceLineMapping.Add("ICMS.ICMSOutraUF");
            _choiceLineMapping.Add("ICMS.ICMSSN");
            _choiceLineMapping.Add("infCte.infCTeNorm");
            _choiceLineMapping.Add("emiDocAnt.CNPJ");
            _choiceLineMapping.Add("emiDocAnt.CPF");
            _choiceLineMapping.Add("idDocAnt.idDocAntPap");
            _choiceLineMapping.Add("idDocAnt.idDocAntEle");
            _choiceLineMapping.Add("infModal.rodo");
            _choiceLineMapping.Add("infModal.aereo");
            _choiceLineMapping.Add("infModal.aquav");
            _choiceLineMapping.Add("infModal.ferrov");
            _choiceLineMapping.Add("infModal.duto");
            _choiceLineMapping.Add("ratVag.ratNF");
            _choiceLineMapping.Add("ratVag.ratNFe");
            _choiceLineMapping.Add("prop.CNPJ");
            _choiceLineMapping.Add("prop.CPF");
            _choiceLineMapping.Add("infCteSub.tomaICMS");
            _choiceLineMapping.Add("tomaICMS.refNFe");
            _choiceLineMapping.Add("tomaICMS.refNF");
            _choiceLineMapping.Add("tomaICMS.refCte");
            _choiceLineMapping.Add("infCteSub.tomaNaoICMS");
            _choiceLineMapping.Add("infCte.infCteComp");
            _choiceLineMapping.Add("ICMSComp.ICMS00");
            _choiceLineMapping.Add("ICMSComp.ICMS20");
            _choiceLineMapping.Add("ICMSComp.ICMS45");
            _choiceLineMapping.Add("ICMSComp.ICMS60");
            _choiceLineMapping.Add("ICMSComp.ICMS90");
            _choiceLineMapping.Add("ICMSComp.ICMSOutraUF");
            _choiceLineMapping.Add("ICMSComp.ICMSSN");
            _choiceLineMapping.Add("infCte.infCteAnu");
            // The endereco names under each address parent have no key in the line mapping.
            _choiceLineMapping.Add("enderToma.endereco");
            _choiceLineMapping.Add("enderExped.endereco");
            _choiceLineMapping.Add("enderReceb.endereco");
            _choiceLineMapping.Add("enderEmit.endereco");
            _choiceLineMapping.Add("enderReme.endereco");
            _choiceLineMapping.Add("enderDest.endereco");
            _choiceLineMapping.Add("infNFe.tpDoc");
            // The _COLD names are stored exactly as written and match no key in the line mapping.
            _choiceLineMapping.Add("rem.CNPJ_COLD");
            _choiceLineMapping.Add("rem.CPF_COLD");
            _choiceLineMapping.Add("exped.CNPJ_COLD");
            _choiceLineMapping.Add("exped.CPF_COLD");
            _choiceLineMapping.Add("receb.CNPJ_COLD");
            _choiceLineMapping.Add("receb.CPF_COLD");
            _choiceLineMapping.Add("dest.CNPJ_COLD");
            _choiceLineMapping.Add("dest.CPF_COLD");
            // infDoc.infNF and infDoc.infNFe are both choices and mapped lines (18123, 18126).
            _choiceLineMapping.Add("infDoc.infNF");
            _choiceLineMapping.Add("infDoc.infNFe");

            #endregion
            #region field exceptions

            // Some field exceptions also have line mappings: ide.dhCont, imp.vTotTrib,
            // impComp.vTotTrib and tomaICMS.refNFe.
            _fieldException.Add("ide.msgRePrint");
            _fieldException.Add("ide.nProt");
            _fieldException.Add("imp.vTotTrib");
            _fieldException.Add("imp.infAdFisco");
            _fieldException.Add("impComp.vTotTrib");
            _fieldException.Add("impComp.infAdFisco");
            _fieldException.Add("ide.dhCont");
            _fieldException.Add("ide.xJust");
            _fieldException.Add("tomaICMS.refNFe");
            _fieldException.Add("tomaICMS.refCte");

            #endregion
            #region new line exceptions

            // All three new line exceptions also appear in the field exception list above.
            _newLinesException.Add("ide.xJust");
            _newLinesException.Add("imp.infAdFisco");
            _newLinesException.Add("impComp.infAdFisco");

            #endregion
        }

        /// <summary>
        /// Converts XML to TXT.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns></returns>
        public override string ConvertXmlToTxt(string xml)
        {
            // XDocument.Parse throws an XmlException on malformed input, so nothing is written
            // when the XML cannot be parsed.
            XDocument element = XDocument.Parse(xml);

            // The null-conditional yields null when an element is not found, and string
            // concatenation treats null as an empty string. The wrapper below then holds only the
            // fragments that were found.
            var cteElement = element.FindElement("CTe")?.ToString();
            var protCTeElement = element.FindElement("protCTe")?.ToString();

            // Rewrapping puts the two fragments side by side under one root, CTe first and protCTe
            // second, wherever they sat in the input. This lets a single deserialization build the
            // whole model.
            xml = "<cteProc104>" + cteElement + protCTeElement + "</cteProc104>";

            // The cast expects the extension to return a CTeProcCTe104VO; any other runtime type
            // throws an InvalidCastException.
            var modelo = (CTeProcCTe104VO)xml.Deserialize(typeof(CTeProcCTe104VO));
            var builder = new StringBuilder();
            // The first header record carries the version read from infCte. For example, a versao
            // of 1.04 gives 00000;1.04;ENVIO; followed by a line break.
            builder.Append("00000;" + modelo.CTe.infCte.versao + ";ENVIO;");
            builder.AppendLine();
            builder.Append("00001;000000000000001;");
            builder.AppendLine();
            // No line break follows 10000;, so whatever ProcessField appends first continues on
            // this same line.
            builder.Append("10000;");

            // The type, the root name cteProc, two empty strings, the model and the builder go to
            // the inherited ProcessField. The text is read back from the builder only after
            // ProcessField returns.
            this.ProcessField(typeof(CTeProcCTe104VO), "cteProc", string.Empty, string.Empty, modelo, builder);

            var result = builder.ToString();

            // ToString has already copied the text into a separate immutable string, so clearing
            // the builder leaves result unchanged.
            builder.Length = 0;
            builder = null;
            return result;
        }
    }

}
