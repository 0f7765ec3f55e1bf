/*
 * Converts a CTe 2.00 XML document into semicolon-separated text records. ConvertXmlToTxt extracts
 * the CTe and protCTe elements, wraps them in a cteProc200 root, and deserializes the result into
 * a CTeProcCTe200VO. It writes three fixed header records, then passes the model and the
 * StringBuilder to the inherited ProcessField before returning the builder's text. The static
 * constructor fills the lookup tables once through MapLines, and overridden properties expose them
 * to the base class. Every instance therefore shares the same collections. Keys are dotted element
 * name paths, and line mapping values are five-digit record codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.CTe
{
    /// <summary>
    /// Class TransformToTxtCTe200.
    /// </summary>
    public class TransformToTxtCTe200 : JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.AbstractTransformXmlToTxt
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
        /// <value>The line mapping.</value>
        public override IDictionary<string, string> LineMapping { get { return _lineMapping; } }

        /// <summary>
        /// Gets the choice line mapping.
        /// </summary>
        /// <value>The choice line mapping.</value>
        public override List<string> ChoiceLineMapping { get { return _choiceLineMapping; } }

        /// <summary>
        /// Gets the field exception.
        /// </summary>
        /// <value>The field exception.</value>
        public override List<string> FieldException { get { return _fieldException; } }

        /// <summary>
        /// Gets the new line exception.
        /// </summary>
        /// <value>The new line exception.</value>
        public override List<string> NewLineException { get { return _newLinesException; } }

        /// <summary>
        /// Gets the ab fields.
        /// </summary>
        /// <value>The ab fields.</value>
        public override Dictionary<string, int> ABFields { get { return _abFields; } }

        /// <summary>
        /// Initializes the <see cref="TransformToTxtCTe200"/> class.
        /// </summary>
        static TransformToTxtCTe200()
        {
            // Runs once, before the class is first used. The collections are created before
            // MapLines runs because MapLines only adds to these fields and would throw a
            // NullReferenceException on a null one.
            _lineMapping = new Dictionary<string, string>();
            _choiceLineMapping = new List<string>();
            _fieldException = new List<string>();
            _newLinesException = new List<string>();
            // MapLines never fills _abFields, so ABFields returns an empty dictionary here.
            _abFields = new Dictionary<string, int>();

            // MapLines is public. Calling it again overwrites the dictionary entries through the
            // indexer, but Add appends a second copy of every entry to each list.
            MapLines();
        }

        /// <summary>
        /// Maps the lines.
        /// </summary>
        public static void MapLines()
        {
            #region tags

            // Each key names a child element after its parent, joined by a dot, and maps to that
            // child's record code. Indexer assignment means a repeated key would silently keep
            // only its last code.
            _lineMapping["CTe.infCte"] = "11000";
            _lineMapping["infCte.ide"] = "11100";
            _lineMapping["ide.toma03"] = "11110";
            _lineMapping["ide.toma4"] = "11120";
            _lineMapping["toma4.enderToma"] = "11121";
            _lineMapping["ide.dhCont"] = "11200";
            _lineMapping["infCte.compl"] = "11300";
            _lineMapping["compl.fluxo"] = "11310";
            _lineMapping["fluxo.pass"] = "11311";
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
            // rem.locColeta takes code 12120. Its CNPJ and CPF children are listed as choices
            // below.
            _lineMapping["rem.locColeta"] = "12120";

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
            _lineMapping["ICMS.ICMS00"] = "14100";
            _lineMapping["ICMS.ICMS20"] = "14120";
            _lineMapping["ICMS.ICMS45"] = "14145";
            _lineMapping["ICMS.ICMS60"] = "14160";
            _lineMapping["ICMS.ICMS90"] = "14190";
            _lineMapping["ICMS.ICMSOutraUF"] = "14200";
            _lineMapping["ICMS.ICMSSN"] = "14210";
            _lineMapping["imp.vTotTrib"] = "14300";
            // imp.ICMSUFFim sits after vTotTrib at 14400 in the same 14xxx block as the other imp
            // keys.
            _lineMapping["imp.ICMSUFFim"] = "14400";

            _lineMapping["infCte.infCTeNorm"] = "15000";
            _lineMapping["infCTeNorm.infCarga"] = "15100";
            _lineMapping["infCarga.infQ"] = "15110";
            // From here on, several keys are longer paths of up to five element names. A longer
            // path gives the same child its own code under different ancestors: lacUnidCarga maps
            // to 15218 inside infUnidTransp.infUnidCarga but to 15222 directly under infUnidCarga.
            _lineMapping["infCTeNorm.infDoc"] = "15200";
            _lineMapping["infCTeNorm.infDoc.infNF"] = "15210";
            _lineMapping["infNF.infUnidTransp"] = "15212";
            _lineMapping["infNF.infUnidTransp.lacUnidTransp"] = "15214";
            _lineMapping["infNF.infUnidTransp.infUnidCarga"] = "15216";
            _lineMapping["infNF.infUnidTransp.infUnidCarga.lacUnidCarga"] = "15218";
            _lineMapping["infNF.infUnidCarga.tpUnidCarga"] = "15220";
            _lineMapping["infNF.infUnidCarga.lacUnidCarga"] = "15222";
            // infNFe repeats infNF's six-key pattern with codes 15240 to 15252, and infOutros
            // repeats it with 15270 to 15282.
            _lineMapping["infCTeNorm.infDoc.infNFe"] = "15240";
            _lineMapping["infNFe.infUnidTransp"] = "15242";
            _lineMapping["infNFe.infUnidTransp.lacUnidTransp"] = "15244";
            _lineMapping["infNFe.infUnidTransp.infUnidCarga"] = "15246";
            _lineMapping["infNFe.infUnidTransp.infUnidCarga.lacUnidCarga"] = "15248";
            _lineMapping["infNFe.infUnidCarga.tpUnidCarga"] = "15250";
            _lineMapping["infNFe.infUnidCarga.lacUnidCarga"] = "15252";
            // infOutros is keyed by its parent infDoc alone, while infNF and infNFe above carry
            // the extra infCTeNorm prefix.
            _lineMapping["infDoc.infOutros"] = "15270";
            _lineMapping["infOutros.infUnidTransp"] = "15272";
            _lineMapping["infOutros.infUnidTransp.lacUnidTransp"] = "15274";
            _lineMapping["infOutros.infUnidTransp.infUnidCarga"] = "15276";
            _lineMapping["infOutros.infUnidTransp.infUnidCarga.lacUnidCarga"] = "15278";
            _lineMapping["infOutros.infUnidCarga.tpUnidCarga"] = "15280";
            _lineMapping["infOutros.infUnidCarga.lacUnidCarga"] = "15282";
            _lineMapping["infCTeNorm.docAnt"] = "15300";
            _lineMapping["docAnt.emiDocAnt"] = "15310";
            _lineMapping["emiDocAnt.idDocAnt"] = "15320";
            _lineMapping["idDocAnt.idDocAntPap"] = "15321";
            _lineMapping["idDocAnt.idDocAntEle"] = "15322";
            _lineMapping["infCTeNorm.seg"] = "15400";
            _lineMapping["infCTeNorm.infModal"] = "15900";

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
            // The detCont prefix keeps this infNF (18123) apart from infCTeNorm.infDoc.infNF
            // (15210), even though both sit under an infDoc element.
            _lineMapping["detCont.infDoc.infNF"] = "18123";
            _lineMapping["detCont.infDoc.infNFe"] = "18126";

            _lineMapping["infModal.ferrov"] = "19000";
            _lineMapping["ferrov.trafMut"] = "19050";
            _lineMapping["ferrov.ferroEnv"] = "19100";
            _lineMapping["ferroEnv.enderFerro"] = "19110";
            _lineMapping["ferrov.detVag"] = "19300";

            _lineMapping["infModal.duto"] = "20000";

            // multimodal has its own 20500 code next to the other infModal children, but unlike
            // them it has no entry in the choice list.
            _lineMapping["infModal.multimodal"] = "20500";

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

            // infCteComp is mapped only at its own level, so its children have no keys here.
            _lineMapping["infCte.infCteComp"] = "23000";

            _lineMapping["infCte.infCteAnu"] = "25000";

            // autXML takes 25500. Its CNPJ and CPF children are listed as choices below.
            _lineMapping["infCte.autXML"] = "25500";

            // protCTe.infProt is the only mapping outside the CTe tree. Its element comes from the
            // protCTe fragment that ConvertXmlToTxt places after CTe.
            _lineMapping["protCTe.infProt"] = "40000";

            #endregion
            #region choices

            // A choice name does not need a line mapping; ide.toma3 here has no key of the same
            // name above.
            _choiceLineMapping.Add("ide.toma3");
            _choiceLineMapping.Add("ide.toma4");
            _choiceLineMapping.Add("toma4.CNPJ");
            _choiceLineMapping.Add("toma4.CPF");
            _choiceLineMapping.Add("Entrega.semData");
            _choiceLineMapping.Add("Entrega.comData");
            _choiceLineMapping.Add("Entrega.noPeriodo");
            _choiceLineMapping.Add("Entrega.semHora");
            _choiceLineMapping.Add("Entrega.comHora");
            _choiceLineMapping.Add("Entrega.noInter");
            _choiceLineMapping.Add("rem.CNPJ");
            _choiceLineMapping.Add("rem.CPF");
            // locColeta and autXML, which have line mappings above, list their CNPJ and CPF
            // children here.
            _choiceLineMapping.Add("locColeta.CNPJ");
            _choiceLineMapping.Add("locColeta.CPF");
            _choiceLineMapping.Add("autXML.CNPJ");
            _choiceLineMapping.Add("autXML.CPF");
            _choiceLineMapping.Add("exped.CNPJ");
            _choiceLineMapping.Add("exped.CPF");
            _choiceLineMapping.Add("receb.CNPJ");
            _choiceLineMapping.Add("receb.CPF");
            _choiceLineMapping.Add("dest.CNPJ");
            _choiceLineMapping.Add("dest.CPF");
            _choiceLineMapping.Add("locEnt.CNPJ");
            _choiceLineMapping.Add("locEnt.CPF");
            // The ICMS.* entries match keys in the line mapping. The ICMSComp.* entries further
            // down have no line mapping in this layout.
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
            // None of the endereco names under each address parent has a key in the line mapping.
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
            // These choice names use short parent.child pairs, while the matching line mappings
            // above use longer paths such as infCTeNorm.infDoc.infNF. The two tables are therefore
            // keyed differently for the same elements.
            _choiceLineMapping.Add("infDoc.infNF");
            _choiceLineMapping.Add("infDoc.infNFe");
            _choiceLineMapping.Add("infDoc.infOutros");
            _choiceLineMapping.Add("infNF.infUnidTransp");
            _choiceLineMapping.Add("infNF.infUnidCarga");
            _choiceLineMapping.Add("infNFe.infUnidTransp");
            _choiceLineMapping.Add("infNFe.infUnidCarga");
            _choiceLineMapping.Add("infOutros.infUnidTransp");
            _choiceLineMapping.Add("infOutros.infUnidCarga");

            #endregion
            #region field exceptions

            // Some field exceptions also have line mappings: ide.dhCont, imp.vTotTrib and
            // tomaICMS.refNFe.
            _fieldException.Add("ide.msgRePrint");
            _fieldException.Add("ide.nProt");
            _fieldException.Add("imp.vTotTrib");
            _fieldException.Add("imp.infAdFisco");
            _fieldException.Add("ide.dhCont");
            _fieldException.Add("ide.xJust");
            _fieldException.Add("tomaICMS.refNFe");
            _fieldException.Add("tomaICMS.refCte");

            #endregion
            #region new line exceptions

            // ide.xJust, the only new line exception, is also a field exception.
            _newLinesException.Add("ide.xJust");

            #endregion
        }

        /// <summary>
        /// Converts xml to txt.
        /// </summary>
        /// <param name="xml">XML String</param>
        /// <returns>TXT String</returns>
        public override string ConvertXmlToTxt(string xml)
        {
            // XDocument.Parse throws an XmlException on malformed input, before anything is
            // written.
            XDocument element = XDocument.Parse(xml);

            // The null-conditional yields null when an element is not found, and concatenation
            // treats null as an empty string. The wrapper then holds only the fragments found.
            var cteElement = element.FindElement("CTe")?.ToString();
            var protCTeElement = element.FindElement("protCTe")?.ToString();

            // CTe comes first and protCTe second under a single root, whatever their places in the
            // input, so one deserialization builds the whole model.
            xml = "<cteProc200>" + cteElement + protCTeElement + "</cteProc200>";

            // The cast expects the extension to return a CTeProcCTe200VO; any other runtime type
            // throws an InvalidCastException.
            var modelo = (CTeProcCTe200VO)xml.Deserialize(typeof(CTeProcCTe200VO));
            var builder = new StringBuilder();
            // The first header record carries infCte's version. For example, a versao of 2.00
            // gives 00000;2.00;ENVIO; and a line break.
            builder.Append("00000;" + modelo.CTe.infCte.versao + ";ENVIO;");
            builder.AppendLine();
            builder.Append("00001;000000000000001;");
            builder.AppendLine();
            // No line break follows 10000;, so ProcessField's first output continues on this line.
            builder.Append("10000;");

            // The type, the root name cteProc200, two empty strings, the model and the builder go
            // to the inherited ProcessField. The result is read from the builder only after
            // ProcessField returns.
            this.ProcessField(typeof(CTeProcCTe200VO), "cteProc200", string.Empty, string.Empty, modelo, builder);

            var result = builder.ToString();

            // result is already a separate immutable string, so clearing the builder does not
            // affect what is returned.
            builder.Length = 0;
            builder = null;
            return result;
        }
    }

}
