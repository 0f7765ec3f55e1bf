/*
 * Turns a CTe XML document, together with its protocol element, into a semicolon-delimited text
 * layout. A static constructor runs MapLines once, which fills shared static tables. Those tables
 * map element paths to record codes and list path keys for choice handling, field exceptions and
 * skipped new lines, and are exposed through the base class's overrides. ConvertXmlToTxt pulls the
 * CTe and protCTe elements into a single wrapper, deserializes it into a CTeProcCTe300VO and
 * writes three fixed header records. It then hands the object and the output builder to the
 * inherited ProcessField, which walks it using these tables.
 */
using System.Text;
using Microsoft.CSharp;
using System.Linq;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;

using JalvaTec.eForms.Domain;
using JalvaTec.eForms.Domain.Lib;
using JalvaTec.eForms.DataServices.Exceptions;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.TransformEngines;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.CTe
{
    /// <summary>
    /// Conversion engine for CTe documents; all per-version knowledge lives in the static tables,
    /// and the walking logic is inherited from AbstractTransformXmlToTxt.
    /// </summary>
    public class TransformToTxtCTe300 : AbstractTransformXmlToTxt
    {
        /// <summary>
        /// Runs once per application domain, before the first instance is created or any static
        /// member is used, so every instance reads tables that are already filled.
        /// </summary>
        static TransformToTxtCTe300()
        {
            MapLines();
        }
        
        #region Mapeamento

        /// <summary>
        /// Keys are element paths written as "parent.child", or longer dotted chains; values are
        /// the code strings for each path, e.g. "ide.toma3" maps to "11110".
        /// </summary>
        private static IDictionary<string, string> _lineMapping = new Dictionary<string, string>();

        public override IDictionary<string, string> LineMapping { get { return _lineMapping; } }

        /// <summary>
        /// Path keys listed for choice handling; the list is static, so every instance shares one
        /// copy.
        /// </summary>
        private static List<string> _choiceLineMapping = new List<string>();

        public override List<string> ChoiceLineMapping { get { return _choiceLineMapping; } }

        /// <summary>
        /// Path keys returned through FieldException; shared by all instances like the other
        /// tables.
        /// </summary>
        private static List<string> _fieldException = new List<string>();

        public override List<string> FieldException { get { return _fieldException; } }

        /// <summary>
        /// Path keys returned through NewLineException.
        /// </summary>
        private static List<string> _newLinesException = new List<string>();

        public override List<string> NewLineException { get { return _newLinesException; } }

        private static Dictionary<string, int> _abFields = new Dictionary<string, int>();

        public override Dictionary<string, int> ABFields { get { return _abFields; } }

        /// <summary>
        /// Fills every table by plain indexer assignments and List.Add calls; calling it again
        /// rewrites the same dictionary values but appends each list entry a second time.
        /// </summary>
        public static void MapLines()
        {
            // The dictionary indexer overwrites an existing key instead of throwing, so assigning
            // a key twice keeps only the last value.
            _lineMapping["CTe.infCte"] = "11000";
            _lineMapping["infCte.ide"] = "11100";
            _lineMapping["ide.toma3"] = "11110";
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
            _lineMapping["infCte.exped"] = "12200";
            _lineMapping["exped.enderExped"] = "12210";
            _lineMapping["infCte.receb"] = "12300";
            _lineMapping["receb.enderReceb"] = "12310";
            _lineMapping["infCte.dest"] = "12400";
            _lineMapping["dest.enderDest"] = "12410";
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
            _lineMapping["imp.ICMSUFFim"] = "14400";
            _lineMapping["infCte.infCTeNorm"] = "15000";
            _lineMapping["infCTeNorm.infCarga"] = "15100";
            _lineMapping["infCarga.infQ"] = "15110";
            _lineMapping["infCTeNorm.infDoc"] = "15200";
            // Keys with more than two segments let the same element name map to different codes
            // depending on its ancestors, e.g. "infCTeNorm.infDoc.infNF" gives 15210 while
            // "detCont.infDoc.infNF" gives 18123.
            _lineMapping["infCTeNorm.infDoc.infNF"] = "15210";
            _lineMapping["infNF.infUnidTransp"] = "15212";
            _lineMapping["infNF.infUnidTransp.lacUnidTransp"] = "15214";
            _lineMapping["infNF.infUnidTransp.infUnidCarga"] = "15216";
            // The same lacUnidCarga element gets 15218 under the key
            // "infNF.infUnidTransp.infUnidCarga.lacUnidCarga" and 15222 under
            // "infDoc.infNF.infUnidCarga.lacUnidCarga".
            _lineMapping["infNF.infUnidTransp.infUnidCarga.lacUnidCarga"] = "15218";
            _lineMapping["infNF.infUnidCarga"] = "15220";
            _lineMapping["infDoc.infNF.infUnidCarga.lacUnidCarga"] = "15222";
            _lineMapping["infCTeNorm.infDoc.infNFe"] = "15240";
            _lineMapping["infNFe.infUnidTransp"] = "15242";
            _lineMapping["infNFe.infUnidTransp.lacUnidTransp"] = "15244";
            _lineMapping["infNFe.infUnidTransp.infUnidCarga"] = "15246";
            _lineMapping["infNFe.infUnidTransp.infUnidCarga.lacUnidCarga"] = "15248";
            _lineMapping["infNFe.infUnidCarga"] = "15250";
            _lineMapping["infDoc.infNFe.infUnidCarga.lacUnidCarga"] = "15252";
            _lineMapping["infDoc.infOutros"] = "15270";
            _lineMapping["infOutros.infUnidTransp"] = "15272";
            _lineMapping["infOutros.infUnidTransp.lacUnidTransp"] = "15274";
            _lineMapping["infOutros.infUnidTransp.infUnidCarga"] = "15276";
            _lineMapping["infOutros.infUnidTransp.infUnidCarga.lacUnidCarga"] = "15278";
            _lineMapping["infOutros.infUnidCarga"] = "15280";
            _lineMapping["infDoc.infOutros.infUnidCarga.lacUnidCarga"] = "15282";
            _lineMapping["infCTeNorm.docAnt"] = "15300";
            _lineMapping["docAnt.emiDocAnt"] = "15310";
            _lineMapping["emiDocAnt.idDocAnt"] = "15320";
            _lineMapping["idDocAnt.idDocAntPap"] = "15321";
            _lineMapping["idDocAnt.idDocAntEle"] = "15322";
            _lineMapping["infCTeNorm.infModal"] = "15900";
            _lineMapping["infModal.rodo"] = "16000";
            _lineMapping["rodo.occ"] = "16200";
            _lineMapping["occ.emiOcc"] = "16210";
            _lineMapping["infModal.aereo"] = "17000";
            _lineMapping["aereo.natCarga"] = "17100";
            _lineMapping["natCarga.cInfManu"] = "17110";
            _lineMapping["aereo.tarifa"] = "17200";
            _lineMapping["aereo.peri"] = "17300";
            _lineMapping["peri.infTotAP"] = "17310";
            _lineMapping["infModal.aquav"] = "18000";
            _lineMapping["aquav.balsa"] = "18050";
            _lineMapping["aquav.detCont"] = "18100";
            _lineMapping["detCont.lacre"] = "18110";
            _lineMapping["detCont.infDoc"] = "18120";
            _lineMapping["detCont.infDoc.infNF"] = "18123";
            _lineMapping["detCont.infDoc.infNFe"] = "18126";
            _lineMapping["infModal.ferrov"] = "19000";
            _lineMapping["ferrov.trafMut"] = "19100";
            _lineMapping["trafMut.ferroEnv"] = "19110";
            _lineMapping["ferroEnv.enderFerro"] = "19111";
            _lineMapping["infModal.duto"] = "20000";
            _lineMapping["infModal.multimodal"] = "20500";
            _lineMapping["multimodal.seg"] = "20510";
            _lineMapping["infCTeNorm.veicNovos"] = "22000";
            _lineMapping["infCTeNorm.cobr"] = "22050";
            _lineMapping["cobr.fat"] = "22052";
            _lineMapping["cobr.dup"] = "22056";
            _lineMapping["infCTeNorm.infCteSub"] = "22100";
            _lineMapping["infCteSub.refCteAnu"] = "22109";
            _lineMapping["infCteSub.tomaICMS"] = "22110";
            _lineMapping["tomaICMS.refNFe"] = "22111";
            _lineMapping["tomaICMS.refNF"] = "22112";
            _lineMapping["tomaICMS.refCte"] = "22113";
            _lineMapping["infCTeNorm.infGlobalizado"] = "22200";
            _lineMapping["infCTeNorm.infServVinc"] = "22300";
            _lineMapping["infServVinc.infCTeMultimodal"] = "22310";
            _lineMapping["infCte.infCteComp"] = "23000";
            _lineMapping["infCte.infCteAnu"] = "25000";
            _lineMapping["infCte.autXML"] = "25500";
            _lineMapping["infCte.infRespTec"] = "26000";
            // infCTeSupl is keyed under CTe, and the two protCTe keys below are keyed under
            // protCTe, which sits beside CTe in the wrapper that ConvertXmlToTxt builds.
            _lineMapping["CTe.infCTeSupl"] = "30000";
            _lineMapping["protCTe.infProt"] = "40000";
            _lineMapping["protCTe.infFisco"] = "41000";
            #region Tags Escolhas CONVERTIDAS
            // ide
            _choiceLineMapping.Add("ide.toma3");
            _choiceLineMapping.Add("ide.toma4");
            // Choice keys mix paths that also have a code in the dictionary, such as ide.toma4
            // (11120), with plain field paths such as toma4.CNPJ, which have no code there.
            _choiceLineMapping.Add("toma4.CNPJ");
            _choiceLineMapping.Add("toma4.CPF");
            // compl
            _choiceLineMapping.Add("Entrega.semData");
            _choiceLineMapping.Add("Entrega.comData");
            _choiceLineMapping.Add("Entrega.noPeriodo");
            _choiceLineMapping.Add("Entrega.semHora");
            _choiceLineMapping.Add("Entrega.comHora");
            _choiceLineMapping.Add("Entrega.noInter");
            _choiceLineMapping.Add("rem.CNPJ");
            _choiceLineMapping.Add("rem.CPF");
            _choiceLineMapping.Add("exped.CNPJ");
            _choiceLineMapping.Add("exped.CPF");
            _choiceLineMapping.Add("receb.CNPJ");
            _choiceLineMapping.Add("receb.CPF");
            _choiceLineMapping.Add("dest.CNPJ");
            _choiceLineMapping.Add("dest.CPF");
            // Imposto
            _choiceLineMapping.Add("ICMS.ICMS00");
            _choiceLineMapping.Add("ICMS.ICMS20");
            _choiceLineMapping.Add("ICMS.ICMS45");
            _choiceLineMapping.Add("ICMS.ICMS60");
            _choiceLineMapping.Add("ICMS.ICMS90");
            _choiceLineMapping.Add("ICMS.ICMSOutraUF");
            _choiceLineMapping.Add("ICMS.ICMSSN");
            // Group elements of infCte such as infCTeNorm, infCteComp and infCteAnu appear both
            // here and in the dictionary, with codes 15000, 23000 and 25000.
            _choiceLineMapping.Add("infCte.infCTeNorm");
            _choiceLineMapping.Add("infDoc.infNF");
            
            _choiceLineMapping.Add("infNF.cnpj");
            
            _choiceLineMapping.Add("infNF.tpDoc");
            _choiceLineMapping.Add("infNF.infUnidTransp");
            _choiceLineMapping.Add("infNF.infUnidCarga");
            _choiceLineMapping.Add("infDoc.infNFe");
            _choiceLineMapping.Add("infNFe.nDoc");
            _choiceLineMapping.Add("infNFe.serie");
            _choiceLineMapping.Add("infNFe.tpDoc");
            _choiceLineMapping.Add("infNFe.infUnidTransp");
            _choiceLineMapping.Add("infNFe.infUnidCarga");
            _choiceLineMapping.Add("infDoc.infOutros");

            _choiceLineMapping.Add("infOutros.infUnidTransp");
            _choiceLineMapping.Add("infOutros.infUnidCarga");
            
            _choiceLineMapping.Add("emiDocAnt.CNPJ");
            _choiceLineMapping.Add("emiDocAnt.CPF");
            _choiceLineMapping.Add("idDocAnt.idDocAntPap");
            _choiceLineMapping.Add("idDocAnt.idDocAntEle");
            // infModal
            _choiceLineMapping.Add("infModal.rodo");
            // This entry matches the record mapping above, "infModal.aereo".
            _choiceLineMapping.Add("infModal.aereo");
            _choiceLineMapping.Add("infModal.aquav");
            _choiceLineMapping.Add("infModal.ferrov");
            _choiceLineMapping.Add("infModal.duto");
            _choiceLineMapping.Add("infModal.multimodal");
            // infCteSub
            _choiceLineMapping.Add("infCteSub.refCteAnu");
            _choiceLineMapping.Add("infCteSub.tomaICMS");
            _choiceLineMapping.Add("tomaICMS.refNFe");
            _choiceLineMapping.Add("tomaICMS.refNF");
            _choiceLineMapping.Add("tomaICMS.refCte");
            _choiceLineMapping.Add("refNF.CNPJ");
            _choiceLineMapping.Add("refNF.CPF");

            _choiceLineMapping.Add("infCte.infCteComp");
            _choiceLineMapping.Add("infCte.infCteAnu");
            // Address keys use the child name "endereco", which has no entry in the dictionary;
            // the enderX elements themselves are mapped there, e.g. "dest.enderDest" to 12410.
            _choiceLineMapping.Add("enderToma.endereco");            
            _choiceLineMapping.Add("enderExped.endereco");
            _choiceLineMapping.Add("enderReceb.endereco");
            _choiceLineMapping.Add("enderEmit.endereco");
            _choiceLineMapping.Add("enderReme.endereco");            
            _choiceLineMapping.Add("enderDest.endereco");
            
            // The same endereco keys are added again below, so List.Contains still finds them and
            // List.Count counts each twice.
            _choiceLineMapping.Add("autXML.CNPJ");
            _choiceLineMapping.Add("autXML.CPF");
            _choiceLineMapping.Add("enderToma.endereco");
            _choiceLineMapping.Add("enderExped.endereco");
            _choiceLineMapping.Add("enderReceb.endereco");
            _choiceLineMapping.Add("enderEmit.endereco");
            _choiceLineMapping.Add("enderReme.endereco");
            _choiceLineMapping.Add("enderDest.endereco");
            
            // These keys add a _COLD suffix to the rem, exped, receb and dest CNPJ and CPF entries
            // listed earlier.
            _choiceLineMapping.Add("rem.CNPJ_COLD");
            _choiceLineMapping.Add("rem.CPF_COLD");
            _choiceLineMapping.Add("exped.CNPJ_COLD");
            _choiceLineMapping.Add("exped.CPF_COLD");
            _choiceLineMapping.Add("receb.CNPJ_COLD");
            _choiceLineMapping.Add("receb.CPF_COLD");
            _choiceLineMapping.Add("dest.CNPJ_COLD");
            _choiceLineMapping.Add("dest.CPF_COLD");
            #endregion Tags Escolhas CONVERTIDAS
            #region Tags Excessoes
            // Field exceptions returned through FieldException; some keys here also appear in the
            // other tables.
            _fieldException.Add("ide.msgRePrint");
            _fieldException.Add("ide.nProt");
            _fieldException.Add("imp.vTotTrib");
            _fieldException.Add("imp.infAdFisco");            
            // ide.dhCont is also mapped to 11200 in the dictionary, so the base class sees it
            // through both LineMapping and FieldException.
            _fieldException.Add("ide.dhCont");
            _fieldException.Add("ide.xJust");
            // tomaICMS.refNFe appears in three tables: the dictionary (22111), the choice list and
            // this list.
            _fieldException.Add("tomaICMS.refNFe");
            _fieldException.Add("tomaICMS.refCte");
            _fieldException.Add("protCTe.versao");
            _fieldException.Add("infCteSub.refCteAnu");
            #endregion Tags Excessoes
            #region Tags que deverao ser pulados
            // ide.xJust is also listed among the field exceptions above.
            _newLinesException.Add("ide.xJust");
            #endregion Tags que deverao ser pulados
        }
        #endregion Mapeamento
        
        /// <summary>
        /// Builds the whole text in one StringBuilder: two fixed records, then the CTe record
        /// opened by its code, with the rest appended by ProcessField.
        /// </summary>
        public override string ConvertXmlToTxt(string xml)
        {
            XDocument xDocument = XDocument.Parse(xml);
            // The null-conditional leaves cte null when the element is not found, and
            // concatenating null adds nothing, so the wrapper can hold only protCTe or be empty.
            string cte = xDocument.FindElement("CTe")?.ToString();
            string protCTe = xDocument.FindElement("protCTe")?.ToString();

            // The wrapper name cteProc300 is the same root name passed to ProcessField below; the
            // two found elements become its children in CTe then protCTe order.
            xml = "<cteProc300>" + cte + protCTe + "</cteProc300>";

            
            // The as cast yields null when the result is not a CTeProcCTe300VO, and the header
            // line that reads cte300.CTe then throws a NullReferenceException.
            CTeProcCTe300VO cte300 = xml.Deserialize(typeof(CTeProcCTe300VO)) as CTeProcCTe300VO;

            StringBuilder conv = new StringBuilder();
            // Header
            conv.Append("00000;" + cte300.CTe.infCte.versao + ";ENVIO;");
            conv.AppendLine();
            // XML Id
            conv.Append("00001;000000000000001;");
            conv.AppendLine();

            // CTe
            conv.Append("10000;");
            // Starts the walk at the root object with its type and root name; the two empty
            // strings are the remaining arguments ProcessField takes.
            this.ProcessField(typeof(CTeProcCTe300VO), "cteProc300", string.Empty, string.Empty, cte300, conv);

            string result = conv.ToString();
            // The result string is already taken, so clearing the builder and dropping the
            // reference does not change what is returned.
            conv.Length = 0;
            conv = null;
            return result;
        }
    }
}
