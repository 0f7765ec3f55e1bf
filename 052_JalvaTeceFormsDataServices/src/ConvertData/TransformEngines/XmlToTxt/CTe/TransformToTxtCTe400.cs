/*
 * Converts a CTe 4.00 XML document into semicolon-separated text made of numbered records. The
 * static constructor fills the shared lookup tables once. One table maps element paths to
 * five-digit record codes, and three lists hold paths used as choice, field-exception and
 * new-line-exception entries. The overridden properties hand all of these tables to
 * AbstractTransformXmlToTxt. ConvertXmlToTxt pulls the CTe and protCTe elements out of the input
 * and wraps them in one root. It then deserializes that root into CTeProcCTe400VO, writes three
 * fixed header records, and passes the object graph and the builder to ProcessField for the
 * remaining output.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.CTe
{
    public class TransformToTxtCTe400 : AbstractTransformXmlToTxt
    {
        /// <summary>
        /// Maps a dotted element path to the record code written for it. Most keys name an element
        /// and its parent, so "infCte.ide" gives "11100". The field is static, so every instance
        /// reads the same dictionary.
        /// </summary>
        private static IDictionary<string, string> _lineMapping;
        /// <summary>
        /// Dotted paths treated as choice entries. A path may also appear in the line mapping, as
        /// "ide.toma3" and "infNF.infUnidTransp" do.
        /// </summary>
        private static List<string> _choiceLineMapping;
        /// <summary>
        /// Dotted paths listed as field exceptions, filled near the end of MapLines.
        /// </summary>
        private static List<string> _fieldException;

        /// <summary>
        /// Holds only "ide.xJust", which is also a field exception.
        /// </summary>
        private static List<string> _newLinesException;

        /// <summary>
        /// Returned through ABFields. MapLines adds no entries, so it stays empty.
        /// </summary>
        private static Dictionary<string, int> _abFields;

        /// <summary>
        /// These overrides return the static tables themselves, so every TransformToTxtCTe400
        /// object exposes the same instances, and a change made through one returned collection is
        /// seen by all of them.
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
        /// Runs once for the type, before its first use, so the tables exist before any instance
        /// reads them. The collections are created first because MapLines writes straight into
        /// them.
        /// </summary>
        static TransformToTxtCTe400()
        {
            _lineMapping = new Dictionary<string, string>();
            _choiceLineMapping = new List<string>();
            _fieldException = new List<string>();
            _newLinesException = new List<string>();
            _abFields = new Dictionary<string, int>();

            MapLines();
        }

        /// <summary>
        /// Dictionary entries are set through the indexer, so a repeated key overwrites the earlier
        /// value instead of throwing, and the last assignment wins. Because the method is public
        /// and static it can be called again. A second call leaves the dictionary unchanged, but
        /// every Add runs again, so each list would hold its paths twice.
        /// </summary>
        public static void MapLines()
        {
            //---------------------------CTe
            _lineMapping["CTe.infCte"] = "11000";

            _lineMapping["infCte.ide"] = "11100";
            _lineMapping["ide.toma3"] = "11110";
            _lineMapping["ide.toma4"] = "11120";
            _lineMapping["toma4.enderToma"] = "11121";
            _lineMapping["ide.dhCont"] = "11200";
            _lineMapping["ide.gCompraGov"] = "11210";
            _lineMapping["gCompraGov.refDFeAnt"] = "11211";
            _lineMapping["gPagAntecipado.chDFePagAnt"] = "11220";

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
            // The ICMS element itself has no code; each tax-situation variant under it gets its
            // own code, for example "ICMS.ICMS20" gives "14120".
            _lineMapping["ICMS.ICMS00"] = "14100";
            _lineMapping["ICMS.ICMS20"] = "14120";
            _lineMapping["ICMS.ICMS45"] = "14145";
            _lineMapping["ICMS.ICMS60"] = "14160";
            _lineMapping["ICMS.ICMS90"] = "14190";
            _lineMapping["ICMS.ICMSOutraUF"] = "14200";
            _lineMapping["ICMS.ICMSSN"] = "14210";
            _lineMapping["ICMS.gICMSPrevistoPagtoAntecip"] = "14220";
            _lineMapping["imp.infAdFisco"] = "14300";
            _lineMapping["imp.vTotDFe"] = "14305";
            _lineMapping["imp.ICMSUFFim"] = "14400";

            _lineMapping["imp.IBSCBS"] = "14450";
            _lineMapping["IBSCBS.gIBSCBS"] = "14460";
            _lineMapping["gIBSCBS.gIBSUF"] = "14462";
            // gDif, gDevTrib and gRed appear under gIBSUF, gIBSMun and gCBS. Keying by parent
            // gives each occurrence its own code, so "gIBSUF.gDif" is "14464" while "gIBSMun.gDif"
            // is "14472" and "gCBS.gDif" is "14482".
            _lineMapping["gIBSUF.gDif"] = "14464";
            _lineMapping["gIBSUF.gDevTrib"] = "14466";
            _lineMapping["gIBSUF.gRed"] = "14468";
            _lineMapping["gIBSCBS.gIBSMun"] = "14470";
            _lineMapping["gIBSMun.gDif"] = "14472";
            _lineMapping["gIBSMun.gDevTrib"] = "14474";
            _lineMapping["gIBSMun.gRed"] = "14476";
            _lineMapping["gIBSCBS.vIBS"] = "14478";
            _lineMapping["gIBSCBS.gCBS"] = "14480";
            _lineMapping["gCBS.gDif"] = "14482";
            _lineMapping["gCBS.gDevTrib"] = "14484";
            _lineMapping["gCBS.gRed"] = "14486";
            _lineMapping["gCBS.gALCZFMCBS"] = "14488";
            _lineMapping["gIBSCBS.gTribRegular"] = "14490";
            _lineMapping["gIBSCBS.gTribCompraGov"] = "14505";
            _lineMapping["IBSCBS.gEstornoCred"] = "14510";
            _lineMapping["pgtoVinc.pgto"] = "14900";

            _lineMapping["infCte.infCTeNorm"] = "15000";
            _lineMapping["infCTeNorm.infCarga"] = "15100";
            _lineMapping["infCarga.infQ"] = "15110";

            _lineMapping["infCTeNorm.infDoc"] = "15200";
            // Keys with more than two segments separate elements that share a name and a parent.
            // lacUnidTransp under infUnidTransp maps to "15214" below infNF, "15244" below infNFe
            // and "15274" below infOutros.
            _lineMapping["infCTeNorm.infDoc.infNF"] = "15210";
            _lineMapping["infNF.infUnidTransp"] = "15212";
            _lineMapping["infNF.infUnidTransp.lacUnidTransp"] = "15214";
            _lineMapping["infNF.infUnidTransp.infUnidCarga"] = "15216";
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
            _lineMapping["infDoc.infDCe"] = "15290";

            _lineMapping["infCTeNorm.docAnt"] = "15400";
            _lineMapping["docAnt.emiDocAnt"] = "15310";
            _lineMapping["emiDocAnt.idDocAnt"] = "15320";
            _lineMapping["idDocAnt.idDocAntPap"] = "15321";
            _lineMapping["idDocAnt.idDocAntEle"] = "15322";

            _lineMapping["infCTeNorm.infModal"] = "15900";
            // Each modal gets its own thousand block: rodo "16000", aereo "17000", aquav "18000",
            // ferrov "19000". duto and multimodal take "20000" and "20500". Every modal is also a
            // choice entry.
            _lineMapping["infModal.rodo"] = "16000";
            _lineMapping["rodo.occ"] = "16200";
            _lineMapping["occ.emiOcc"] = "16210";

            _lineMapping["infModal.aereo"] = "17000";
            _lineMapping["aereo.natCarga"] = "17100";
            _lineMapping["natCarga.cInfManu"] = "17110";
            _lineMapping["aereo.tarifa"] = "17200";
            _lineMapping["aereo.peri"] = "17400";
            _lineMapping["peri.infTotAP"] = "17310";

            _lineMapping["infModal.aquav"] = "18000";
            _lineMapping["aquav.balsa"] = "18050";
            _lineMapping["aquav.detCont"] = "18100";
            _lineMapping["detCont.lacre"] = "18110";
            _lineMapping["detCont.infDoc"] = "18120";
            // The detCont branch has its own three-segment keys, so infNF and infNFe under aquav
            // get "18123" and "18126", not the infCTeNorm codes "15210" and "15240".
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

            _lineMapping["infCTeNorm.infGlobalizado"] = "22200";

            _lineMapping["infCTeNorm.infServVinc"] = "22400";
            _lineMapping["infServVinc.infCTeMultimodal"] = "22310";

            _lineMapping["infCte.infCteComp"] = "24000";

            _lineMapping["infCte.autXML"] = "25500";

            _lineMapping["infCte.infRespTec"] = "26000";

            _lineMapping["CTe.infCTeSupl"] = "30000";

            _lineMapping["protCTe.infProt"] = "40000";
            _lineMapping["protCTe.infFisco"] = "41000";


            //---------------------------Mapear os campos escolha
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
            _choiceLineMapping.Add("exped.CNPJ");
            _choiceLineMapping.Add("exped.CPF");
            _choiceLineMapping.Add("receb.CNPJ");
            _choiceLineMapping.Add("receb.CPF");
            _choiceLineMapping.Add("dest.CNPJ");
            _choiceLineMapping.Add("dest.CPF");

            _choiceLineMapping.Add("ICMS.ICMS00");
            _choiceLineMapping.Add("ICMS.ICMS20");
            _choiceLineMapping.Add("ICMS.ICMS45");
            _choiceLineMapping.Add("ICMS.ICMS60");
            _choiceLineMapping.Add("ICMS.ICMS90");
            _choiceLineMapping.Add("ICMS.ICMSOutraUF");
            _choiceLineMapping.Add("ICMS.ICMSSN");
            _choiceLineMapping.Add("ICMS.gICMSPrevistoPagtoAntecip");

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

            _choiceLineMapping.Add("infModal.rodo");
            _choiceLineMapping.Add("infModal.aereo");
            _choiceLineMapping.Add("infModal.aquav");
            _choiceLineMapping.Add("infModal.ferrov");
            _choiceLineMapping.Add("infModal.duto");
            _choiceLineMapping.Add("infModal.multimodal");

            _choiceLineMapping.Add("infCteSub.refCteAnu");
            _choiceLineMapping.Add("infCteSub.tomaICMS");
            _choiceLineMapping.Add("tomaICMS.refNFe");
            _choiceLineMapping.Add("tomaICMS.refNF");
            _choiceLineMapping.Add("tomaICMS.refCte");

            _choiceLineMapping.Add("refNF.CNPJ");
            _choiceLineMapping.Add("refNF.CPF");

            _choiceLineMapping.Add("infCte.infCteComp");
            _choiceLineMapping.Add("infCte.infCteAnu");

            _choiceLineMapping.Add("enderToma.endereco");
            _choiceLineMapping.Add("enderExped.endereco");
            _choiceLineMapping.Add("enderReceb.endereco");
            _choiceLineMapping.Add("enderEmit.endereco");
            _choiceLineMapping.Add("enderReme.endereco");
            _choiceLineMapping.Add("enderDest.endereco");

            _choiceLineMapping.Add("autXML.CNPJ");
            _choiceLineMapping.Add("autXML.CPF");

            _choiceLineMapping.Add("enderToma.endereco");
            _choiceLineMapping.Add("enderExped.endereco");
            _choiceLineMapping.Add("enderReceb.endereco");
            _choiceLineMapping.Add("enderEmit.endereco");
            _choiceLineMapping.Add("enderReme.endereco");
            _choiceLineMapping.Add("enderDest.endereco");

            _choiceLineMapping.Add("rem.CNPJ_COLD");
            _choiceLineMapping.Add("rem.CPF_COLD");
            _choiceLineMapping.Add("exped.CNPJ_COLD");
            _choiceLineMapping.Add("exped.CPF_COLD");
            _choiceLineMapping.Add("receb.CNPJ_COLD");
            _choiceLineMapping.Add("receb.CPF_COLD");
            _choiceLineMapping.Add("dest.CNPJ_COLD");
            _choiceLineMapping.Add("dest.CPF_COLD");

            _choiceLineMapping.Add("ide.tpPagAnt");
            _choiceLineMapping.Add("emit.ISUFEmit");

            _choiceLineMapping.Add("vPrest.vTPrestLiq");

            // Field exceptions mix paths that also have a line code with paths that have none.
            // "imp.infAdFisco" ("14300") and "ide.dhCont" ("11200") have codes, while "ide.nProt"
            // and "ide.msgRePrint" do not.
            _fieldException.Add("ide.msgRePrint");
            _fieldException.Add("ide.nProt");
            _fieldException.Add("imp.vTotTrib");
            _fieldException.Add("imp.infAdFisco");

            _fieldException.Add("ide.dhCont");
            _fieldException.Add("ide.xJust");

            _fieldException.Add("tomaICMS.refNFe");
            _fieldException.Add("tomaICMS.refCte");
            _fieldException.Add("protCTe.versao");

            _fieldException.Add("infCteSub.refCteAnu");

            _fieldException.Add("imp.vTotDFe");
            _fieldException.Add("gIBSCBS.vIBS");

            _newLinesException.Add("ide.xJust");
        }

        #region AbstractTransformXmlToTxt Members
        /// <summary>
        /// Expects XML containing a CTe element and optionally a protCTe element. XDocument.Parse
        /// throws on malformed input, and nothing in this method catches the exception.
        /// </summary>
        public override string ConvertXmlToTxt(string xml)
        {
            var xDocument = XDocument.Parse(xml);
            // FindElement is called with ?., so a missing element yields null. Concatenating null
            // adds nothing, so without protCTe the wrapper holds only the CTe.
            string cte = xDocument.FindElement("CTe")?.ToString();
            string protCTe = xDocument.FindElement("protCTe")?.ToString();
            // Rebuilding a single root puts CTe and protCTe side by side under one element named
            // cteProc400, wherever they sat in the input.
            xml = "<cteProc400>" + cte + protCTe + "</cteProc400>";

            // Deserialize is a string extension returning object, hence the cast. The target type
            // has to match the cteProc400 root built above.
            var cteProc = (CTeProcCTe400VO)xml.Deserialize(typeof(CTeProcCTe400VO));

            var txt = new StringBuilder();
            // The version comes from the parsed infCte. An input with versao "4.00" therefore
            // starts with "00000;4.00;ENVIO;".
            txt.Append("00000;" + cteProc.CTe.infCte.versao + ";ENVIO;");
            txt.AppendLine();
            // The second header record is constant text. Each of the first two records ends with a
            // line break.
            txt.Append("00001;000000000000001;");
            txt.AppendLine();
            // The "10000;" record gets no line break. ProcessField receives the same builder, so
            // any text it appends follows this prefix on the same line.
            txt.Append("10000;");
            // The root name passed here matches the wrapper element built above.
            ProcessField(typeof(CTeProcCTe400VO), "cteProc400", string.Empty, string.Empty, cteProc, txt);

            // ToString copies the content first, so clearing the builder afterwards does not
            // affect the returned string.
            string value = txt.ToString();
            txt.Length = 0;
            txt = null;
            return value;
        }
        #endregion
    }
}
