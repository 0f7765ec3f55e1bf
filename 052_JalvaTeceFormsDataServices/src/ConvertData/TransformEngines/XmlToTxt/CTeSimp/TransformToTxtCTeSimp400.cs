/*
 * Converts a simplified CTe 4.00 document (the CTeSimp element) into the same kind of
 * semicolon-separated record text, with its own record numbering. A static constructor fills the
 * shared path-to-code table and path lists once, and the overridden properties hand them to
 * AbstractTransformXmlToTxt. ConvertXmlToTxt wraps CTeSimp and protCTe in one root and
 * deserializes it into CTeSimpProcCTe400VO. It then writes a single fixed header and passes the
 * object and the builder to ProcessField.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.CTeSimp
{
    public class TransformToTxtCTeSimp400 : AbstractTransformXmlToTxt
    {
        /// <summary>
        /// These codes are separate from TransformToTxtCTe400's: "infCte.ide" is "10000" here but
        /// "11100" there.
        /// </summary>
        private static IDictionary<string, string> _lineMapping;
        private static List<string> _choiceLineMapping;
        private static List<string> _fieldException;

        private static List<string> _newLinesException;

        /// <summary>
        /// MapLines adds nothing, so ABFields returns an empty dictionary.
        /// </summary>
        private static Dictionary<string, int> _abFields;

        /// <summary>
        /// All instances share these static tables, so a change to a returned collection is seen by
        /// every instance.
        /// </summary>
        public override IDictionary<string, string> LineMapping
        {
            get { return _lineMapping; }
        }

        public override List<string> ChoiceLineMapping
        {
            get { return _choiceLineMapping; }
        }

        public override List<string> FieldException
        {
            get { return _fieldException; }
        }

        public override List<string> NewLineException
        {
            get { return _newLinesException; }
        }

        public override Dictionary<string, int> ABFields
        {
            get { return _abFields; }
        }

        /// <summary>
        /// Runs once for the type, before first use. The collections are created before MapLines
        /// writes into them.
        /// </summary>
        static TransformToTxtCTeSimp400()
        {
            _lineMapping = new Dictionary<string, string>();
            _choiceLineMapping = new List<string>();
            _fieldException = new List<string>();
            _newLinesException = new List<string>();
            _abFields = new Dictionary<string, int>();

            MapLines();
        }

        /// <summary>
        /// Indexer assignment keeps the last value for a repeated key. A second call would append
        /// every list entry again.
        /// </summary>
        public static void MapLines()
        {
            //---------------------------CTeSimp
            _lineMapping["CTeSimp.infCte"] = "00000";

            _lineMapping["infCte.ide"] = "10000";
            _lineMapping["ide.dhCont"] = "10100";
            _lineMapping["ide.gCompraGov"] = "10200";
            _lineMapping["gCompraGov.refDFeAnt"] = "10201";
            _lineMapping["gPagAntecipado.chDFePagAnt"] = "10210";

            _lineMapping["infCte.compl"] = "11000";
            _lineMapping["compl.fluxo"] = "11110";
            _lineMapping["fluxo.pass"] = "11111";
            _lineMapping["compl.ObsCont"] = "11200";
            _lineMapping["compl.ObsFisco"] = "11300";

            _lineMapping["infCte.emit"] = "12000";
            _lineMapping["emit.enderEmit"] = "12010";

            _lineMapping["infCte.toma"] = "13000";
            _lineMapping["toma.enderToma"] = "13010";

            _lineMapping["infCte.infCarga"] = "14000";
            _lineMapping["infCarga.infQ"] = "14010";

            _lineMapping["infCte.det"] = "15000";
            _lineMapping["det.Comp"] = "15010";

            _lineMapping["det.infNFe"] = "15100";
            _lineMapping["infNFe.infUnidCarga"] = "15110";
            _lineMapping["infNFe.infUnidCarga.lacUnidCarga"] = "15111";

            // In this table infUnidTransp is mapped only under infNFe, so its children use shorter
            // keys such as "infUnidTransp.lacUnidTransp". lacUnidCarga still needs three segments
            // because infUnidCarga sits under both infNFe and infUnidTransp, giving "15111" versus
            // "15123".
            _lineMapping["infNFe.infUnidTransp"] = "15120";
            _lineMapping["infUnidTransp.lacUnidTransp"] = "15121";
            _lineMapping["infUnidTransp.infUnidCarga"] = "15122";
            _lineMapping["infUnidTransp.infUnidCarga.lacUnidCarga"] = "15123";

            _lineMapping["det.infDocAnt"] = "15200";
            _lineMapping["infDocAnt.infNFeTranspParcial"] = "15210";

            _lineMapping["infCte.infModal"] = "15900";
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
            // Here infNF and infNFe are keyed under infDoc with two segments, giving "18123" and
            // "18126".
            _lineMapping["infDoc.infNF"] = "18123";
            _lineMapping["infDoc.infNFe"] = "18126";

            _lineMapping["infCte.cobr"] = "19000";
            _lineMapping["cobr.fat"] = "19010";
            _lineMapping["cobr.dup"] = "19020";
            _lineMapping["infCte.infCteSub"] = "20000";

            _lineMapping["infCte.imp"] = "21000";
            // As in the CTe table, ICMS itself has no code; its variants run from "21100" to
            // "21700" in steps of 100.
            _lineMapping["ICMS.ICMS00"] = "21100";
            _lineMapping["ICMS.ICMS20"] = "21200";
            _lineMapping["ICMS.ICMS45"] = "21300";
            _lineMapping["ICMS.ICMS60"] = "21400";
            _lineMapping["ICMS.ICMS90"] = "21500";
            _lineMapping["ICMS.ICMSOutraUF"] = "21600";
            _lineMapping["ICMS.ICMSSN"] = "21700";
            _lineMapping["imp.ICMSUFFim"] = "21800";

            _lineMapping["imp.IBSCBS"] = "21900";
            _lineMapping["IBSCBS.gIBSCBS"] = "21910";
            _lineMapping["gIBSCBS.gIBSUF"] = "21920";
            _lineMapping["gIBSUF.gDif"] = "21922";
            _lineMapping["gIBSUF.gDevTrib"] = "21926";
            _lineMapping["gIBSUF.gRed"] = "21928";
            _lineMapping["gIBSCBS.gIBSMun"] = "21930";
            _lineMapping["gIBSMun.gDif"] = "21932";
            _lineMapping["gIBSMun.gDevTrib"] = "21936";
            _lineMapping["gIBSMun.gRed"] = "21938";
            _lineMapping["gIBSCBS.vIBS"] = "21939";
            _lineMapping["gIBSCBS.gCBS"] = "21940";
            _lineMapping["gCBS.gDif"] = "21942";
            _lineMapping["gCBS.gDevTrib"] = "21946";
            _lineMapping["gCBS.gRed"] = "21948";
            _lineMapping["gCBS.gALCZFMCBS"] = "21949";
            _lineMapping["gIBSCBS.gTribRegular"] = "21950";
            _lineMapping["gIBSCBS.gTribCompraGov"] = "21985";
            _lineMapping["IBSCBS.gEstornoCred"] = "21990";
            _lineMapping["pgtoVinc.pgto"] = "21995";

            _lineMapping["infCte.total"] = "22000";
            _lineMapping["infCte.autXML"] = "23000";
            _lineMapping["infCte.infRespTec"] = "24000";

            _lineMapping["CTe.infCTeSupl"] = "30000";

            _lineMapping["protCTe.infProt"] = "40000";
            _lineMapping["protCTe.infFisco"] = "41000";


            //---------------------------Mapear os campos escolha
            //Choice
            _choiceLineMapping.Add("toma.CNPJ");
            _choiceLineMapping.Add("toma.CPF");

            _choiceLineMapping.Add("det.infNFe");
            _choiceLineMapping.Add("det.infDocAnt");
            _choiceLineMapping.Add("infNFe.infUnidCarga");
            _choiceLineMapping.Add("infNFe.infUnidTransp");

            _choiceLineMapping.Add("infModal.rodo");
            _choiceLineMapping.Add("infModal.aereo");
            _choiceLineMapping.Add("infModal.aquav");

            _choiceLineMapping.Add("ICMS.ICMS00");
            _choiceLineMapping.Add("ICMS.ICMS20");
            _choiceLineMapping.Add("ICMS.ICMS45");
            _choiceLineMapping.Add("ICMS.ICMS60");
            _choiceLineMapping.Add("ICMS.ICMS90");
            _choiceLineMapping.Add("ICMS.ICMSOutraUF");
            _choiceLineMapping.Add("ICMS.ICMSSN");

            _choiceLineMapping.Add("autXML.CNPJ");
            _choiceLineMapping.Add("autXML.CPF");

            _choiceLineMapping.Add("enderEmit.endereco");
            _choiceLineMapping.Add("enderDest.endereco");

            _choiceLineMapping.Add("dest.CNPJ_COLD");
            _choiceLineMapping.Add("dest.CPF_COLD");


            _choiceLineMapping.Add("ide.tpPagAnt");
            _choiceLineMapping.Add("emit.ISUFEmit");

            // ide.xJust is listed here and is also the only new-line exception.
            _fieldException.Add("ide.dhCont");
            _fieldException.Add("ide.xJust");

            _fieldException.Add("imp.vTotDFe");
            _fieldException.Add("gIBSCBS.vIBS");
            _fieldException.Add("protCTe.versao");

            _newLinesException.Add("ide.xJust");
        }

        #region AbstractTransformXmlToTxt Members
        /// <summary>
        /// XDocument.Parse throws on malformed XML, and nothing here catches it.
        /// </summary>
        public override string ConvertXmlToTxt(string xml)
        {
            var xDocument = XDocument.Parse(xml);
            // A missing element yields null through ?., which adds nothing to the concatenation
            // below.
            string cte = xDocument.FindElement("CTeSimp")?.ToString();
            string protCTe = xDocument.FindElement("protCTe")?.ToString();
            // The wrapper root is named cteSimpProc, the same name passed to ProcessField.
            xml = "<cteSimpProc>" + cte + protCTe + "</cteSimpProc>";

            // Deserialize returns object, so the cast has to match the wrapper type.
            var cteSimpProc = (CTeSimpProcCTe400VO)xml.Deserialize(typeof(CTeSimpProcCTe400VO));

            var txt = new StringBuilder();
            // Unlike the CTe header, the version here is fixed text rather than read from the
            // document. The record has no trailing semicolon or line break, so anything
            // ProcessField appends follows "00000;4.00;ENVIOSIMP" directly.
            txt.Append("00000;4.00;ENVIOSIMP");
            ProcessField(typeof(CTeSimpProcCTe400VO), "cteSimpProc", string.Empty, string.Empty, cteSimpProc, txt);

            // The string is copied before the builder is cleared, so clearing it does not change
            // the result.
            string value = txt.ToString();
            txt.Length = 0;
            txt = null;
            return value;
        }
        #endregion
    }
}
