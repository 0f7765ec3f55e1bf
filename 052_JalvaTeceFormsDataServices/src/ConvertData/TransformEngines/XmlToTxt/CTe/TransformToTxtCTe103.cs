/*
 * Turns an XML document holding CTe and protCTe elements into semicolon-delimited text lines. The
 * static constructor builds shared lookup tables once: a map from "parent.child" element paths to
 * numeric code strings, a list of choice paths and a list of field exceptions. The property
 * overrides pass these tables to the base class. ConvertXmlToTxt pulls out the two elements, wraps
 * them in one cteProc103 root, and deserializes that into CTeProcCTe103VO. It then writes fixed
 * header records and hands the object and the builder to the inherited ProcessField.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.CTe
{
    using System.Xml.Linq;

    /// <summary>
    /// Concrete engine for CTe103. It supplies only its tables, through the five property
    /// overrides, and its own ConvertXmlToTxt; ProcessField comes from AbstractTransformXmlToTxt.
    /// </summary>
    public class TransformToTxtCTe103 : AbstractTransformXmlToTxt
    {
        /// <summary>
        /// Keys are "parent.child" element names and values are five-digit code strings. The static
        /// fields are shared by every instance, so changing one affects all conversions.
        /// </summary>
        private static IDictionary<string, string> _lineMapping;
        /// <summary>
        /// Paths such as the CNPJ/CPF pairs, the Entrega variants and the CST variants, where only
        /// one of the listed children is expected under a given parent.
        /// </summary>
        private static List<string> _choiceLineMapping;
        private static List<string> _fieldException;
        /// <summary>
        /// Neither this list nor _abFields is filled by MapLines, so NewLineException and ABFields
        /// return empty collections for this engine.
        /// </summary>
        private static List<string> _newLinesException;
        private static Dictionary<string, int> _abFields;

        public override IDictionary<string, string> LineMapping => _lineMapping;

        public override List<string> ChoiceLineMapping => _choiceLineMapping;

        public override List<string> FieldException => _fieldException;

        public override List<string> NewLineException => _newLinesException;

        public override Dictionary<string, int> ABFields => _abFields;

        /// <summary>
        /// Runs once, before the type is first used, so the tables exist before any override
        /// returns them. The collections must be created before MapLines writes into them.
        /// </summary>
        static TransformToTxtCTe103()
        {
            _lineMapping = new Dictionary<string, string>();
            _choiceLineMapping = new List<string>();
            _fieldException = new List<string>();
            _newLinesException = new List<string>();
            _abFields = new Dictionary<string, int>();
            MapLines();
        }

        /// <summary>
        /// Map entries use the indexer, so a repeated key replaces the earlier value. The lists use
        /// Add, so each extra call to this public method adds duplicate entries.
        /// </summary>
        public static void MapLines()
        {
            // Child codes mostly extend their parent's digits, e.g. infCte.compl 11300,
            // compl.fluxo 11310, fluxo.pass 11311.
            _lineMapping["CTe.infCte"] = "11000";
            _lineMapping["infCte.ide"] = "11100";
            _lineMapping["ide.toma03"] = "11110";
            _lineMapping["ide.toma4"] = "11120";
            _lineMapping["toma4.enderToma"] = "11121";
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
            // The ICMS CST variants keep the same digit pattern as their ICMSComp counterparts one
            // block higher: ICMS.CST00 14100 pairs with ICMSComp.CST00 24100, and CST90 14190
            // pairs with 24190.
            _lineMapping["ICMS.CST00"] = "14100";
            _lineMapping["ICMS.CST20"] = "14120";
            _lineMapping["ICMS.CST45"] = "14145";
            _lineMapping["ICMS.CST80"] = "14180";
            _lineMapping["ICMS.CST81"] = "14181";
            _lineMapping["ICMS.CST90"] = "14190";
            _lineMapping["imp.infAdFisco"] = "14300";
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
            _lineMapping["infCTeNorm.rodo"] = "16000";
            _lineMapping["rodo.CTRB"] = "16100";
            _lineMapping["rodo.occ"] = "16200";
            _lineMapping["occ.emiOcc"] = "16210";
            _lineMapping["rodo.valePed"] = "16300";
            _lineMapping["valePed.disp"] = "16310";
            _lineMapping["rodo.veic"] = "16400";
            _lineMapping["veic.prop"] = "16410";
            _lineMapping["rodo.lacRodo"] = "16500";
            _lineMapping["rodo.moto"] = "16600";
            _lineMapping["infCTeNorm.aereo"] = "17000";
            _lineMapping["aereo.tarifa"] = "17100";
            _lineMapping["infCTeNorm.aquav"] = "18000";
            _lineMapping["aquav.lacre"] = "18100";
            _lineMapping["infCTeNorm.ferrov"] = "19000";
            _lineMapping["ferrov.ferroSub"] = "19100";
            _lineMapping["ferroSub.enderFerro"] = "19110";
            _lineMapping["ferrov.DCL"] = "19200";
            _lineMapping["DCL.detVagDCL"] = "19210";
            _lineMapping["detVagDCL.lacDetVagDCL"] = "19211";
            _lineMapping["detVagDCL.contDCL"] = "19212";
            _lineMapping["ferrov.detVag"] = "19300";
            _lineMapping["detVag.lacDetVag"] = "19310";
            _lineMapping["detVag.contVag"] = "19320";
            _lineMapping["infCTeNorm.duto"] = "20000";
            _lineMapping["infCTeNorm.peri"] = "21000";
            _lineMapping["infCTeNorm.veicNovos"] = "22000";
            _lineMapping["infCTeNorm.infCteSub"] = "22100";
            _lineMapping["infCteSub.tomaICMS"] = "22110";
            _lineMapping["tomaICMS.refNFe"] = "22111";
            _lineMapping["tomaICMS.refNF"] = "22112";
            _lineMapping["tomaICMS.refCTe"] = "22113";
            _lineMapping["infCteSub.tomaNaoICMS"] = "22120";
            _lineMapping["infCte.infCteComp"] = "23000";
            _lineMapping["infCteComp.vPresComp"] = "23100";
            _lineMapping["vPresComp.compComp"] = "23110";
            _lineMapping["infCteComp.impComp"] = "24000";
            _lineMapping["ICMSComp.CST00"] = "24100";
            _lineMapping["ICMSComp.CST20"] = "24120";
            _lineMapping["ICMSComp.CST45"] = "24145";
            _lineMapping["ICMSComp.CST80"] = "24180";
            _lineMapping["ICMSComp.CST81"] = "24181";
            _lineMapping["ICMSComp.CST90"] = "24190";
            _lineMapping["impComp.infAdFisco"] = "24300";
            _lineMapping["infCte.infCteAnu"] = "25000";
            // protCTe.infProt gets its own 40000 block, apart from the CTe codes above. It is
            // reached because ConvertXmlToTxt appends the protCTe element after CTe.
            _lineMapping["protCTe.infProt"] = "40000";

            // Several keys here are also line-map keys, e.g. Entrega.semData and ICMS.CST00.
            // Others, such as rem.CNPJ, appear only here.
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
            _choiceLineMapping.Add("ICMS.CST00");
            _choiceLineMapping.Add("ICMS.CST20");
            _choiceLineMapping.Add("ICMS.CST45");
            _choiceLineMapping.Add("ICMS.CST80");
            _choiceLineMapping.Add("ICMS.CST81");
            _choiceLineMapping.Add("ICMS.CST90");
            _choiceLineMapping.Add("infCte.infCTeNorm");
            _choiceLineMapping.Add("emiDocAnt.CNPJ");
            _choiceLineMapping.Add("emiDocAnt.CPF");
            _choiceLineMapping.Add("idDocAnt.idDocAntPap");
            _choiceLineMapping.Add("idDocAnt.idDocAntEle");
            _choiceLineMapping.Add("infCTeNorm.rodo");
            _choiceLineMapping.Add("infCTeNorm.aero");
            _choiceLineMapping.Add("infCTeNorm.aquav");
            _choiceLineMapping.Add("infCTeNorm.ferrov");
            _choiceLineMapping.Add("infCTeNorm.duto");
            _choiceLineMapping.Add("prop.CNPJ");
            _choiceLineMapping.Add("prop.CPF");
            _choiceLineMapping.Add("infCteSub.tomaICMS");
            _choiceLineMapping.Add("tomaICMS.refNFe");
            _choiceLineMapping.Add("tomaICMS.refNF");
            _choiceLineMapping.Add("tomaICMS.refCte");
            _choiceLineMapping.Add("infCteSub.tomaNaoICMS");
            _choiceLineMapping.Add("infCte.infCteComp");
            _choiceLineMapping.Add("ICMSComp.CST00");
            _choiceLineMapping.Add("ICMSComp.CST20");
            _choiceLineMapping.Add("ICMSComp.CST45");
            _choiceLineMapping.Add("ICMSComp.CST80");
            _choiceLineMapping.Add("ICMSComp.CST81");
            _choiceLineMapping.Add("ICMSComp.CST90");
            _choiceLineMapping.Add("infCte.infCteAnu");
            _choiceLineMapping.Add("enderToma.endereco");
            _choiceLineMapping.Add("enderExped.endereco");
            _choiceLineMapping.Add("enderReceb.endereco");
            _choiceLineMapping.Add("enderEmit.endereco");
            _choiceLineMapping.Add("enderReme.endereco");
            _choiceLineMapping.Add("enderDest.endereco");
            _choiceLineMapping.Add("infNFe.tpDoc");

            _choiceLineMapping.Add("rem.CNPJ_COLD");
            _choiceLineMapping.Add("rem.CPF_COLD");
            _choiceLineMapping.Add("exped.CNPJ_COLD");
            _choiceLineMapping.Add("exped.CPF_COLD");
            _choiceLineMapping.Add("receb.CNPJ_COLD");
            _choiceLineMapping.Add("receb.CPF_COLD");
            _choiceLineMapping.Add("dest.CNPJ_COLD");
            _choiceLineMapping.Add("dest.CPF_COLD");

            // imp.infAdFisco and impComp.infAdFisco are also mapped above (14300 and 24300), so
            // one path can be both a mapped line and a field exception.
            _fieldException.Add("ide.msgRePrint");
            _fieldException.Add("ide.nProt");
            _fieldException.Add("imp.infAdFisco");
            _fieldException.Add("impComp.infAdFisco");
        }

        /// <summary>
        /// Parses the input, rebuilds a two-element root, deserializes it, and writes header
        /// records followed by whatever ProcessField appends.
        /// </summary>
        public override string ConvertXmlToTxt(string xml)
        {
            // XDocument.Parse throws on malformed XML. Nothing here catches it, so parse errors
            // reach the caller.
            var doc = XDocument.Parse(xml);

            // If an element is absent, the null-conditional yields null and interpolation inserts
            // nothing. With no protCTe the wrapper becomes just
            // <cteProc103><CTe>…</CTe></cteProc103>.
            var cte = doc.FindElement("CTe")?.ToString();
            var prot = doc.FindElement("protCTe")?.ToString();

            // Reassigning the parameter discards the original text. From here on, only the two
            // copied elements are seen, so any other content of the input is dropped.
            xml = $"<cteProc103>{cte}{prot}</cteProc103>";

            var vo = (XmlData.DocumentObjects.CTe103.CTeProcCTe103VO)xml.Deserialize(typeof(XmlData.DocumentObjects.CTe103.CTeProcCTe103VO));

            StringBuilder builder = new StringBuilder();

            // First header record: code 00000, the infCte version, then the literal ENVIO, each
            // followed by a semicolon.
            builder.Append($"00000;{vo.CTe.infCte.versao};ENVIO;");
            builder.AppendLine();
            builder.Append("00001;000000000000001;");
            builder.AppendLine();
            // No line break follows 10000, so the first text ProcessField appends continues on
            // this same line.
            builder.Append("10000");

            // The root type and the name "cteProc" start the walk; the two empty strings and the
            // builder are passed through for ProcessField to use.
            this.ProcessField(typeof(XmlData.DocumentObjects.CTe103.CTeProcCTe103VO), "cteProc", string.Empty, string.Empty, vo, builder);

            var result = builder.ToString();

            // ToString has already copied the content into result, so clearing the builder does
            // not change the returned string.
            builder.Length = 0;
            builder = null;

            return result;
        }
    }
}
