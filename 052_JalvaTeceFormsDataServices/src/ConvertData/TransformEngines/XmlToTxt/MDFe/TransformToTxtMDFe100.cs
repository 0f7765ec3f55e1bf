/*
 * Converts an MDFe XML document, with its protMDFe protocol element when one is found, into a
 * semicolon-delimited text layout. ConvertXmlToTxt pulls both elements out of the input and wraps
 * them under one mdfeProc100 root. It deserializes that wrapper into MDFeProcMDFe100VO, writes
 * three fixed header records and hands the object to the inherited ProcessField. The path-to-code
 * tables are static: the static constructor builds them once through MapLines, every instance
 * shares them, and the overridden properties are the only way out of this class to them.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.MDFe
{
    public class TransformToTxtMDFe100 : AbstractTransformXmlToTxt
    {
        /// <summary>
        /// Keys are "parent.child" element paths and values are five-digit line codes; for example
        /// "rodo.veicTracao" gives "14100".
        /// </summary>
        private static IDictionary<string, string> _lineMapping;
        private static List<string> _choiceLineMapping;
        private static List<string> _fieldException;
        /// <summary>
        /// Nothing in this class adds to this list or to _abFields, so both stay empty for MDFe.
        /// </summary>
        private static List<string> _newLinesException;
        private static Dictionary<string, int> _abFields;

        /// <summary>
        /// The collections must exist before MapLines runs, because it writes straight into them;
        /// the static constructor runs once per type, before first use.
        /// </summary>
        static TransformToTxtMDFe100()
        {
            _lineMapping = new Dictionary<string, string>();
            _choiceLineMapping = new List<string>();
            _fieldException = new List<string>();
            _newLinesException = new List<string>();
            _abFields = new Dictionary<string, int>();
            MapLines();
        }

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
        /// Must run only once: the _lineMapping indexer writes would just overwrite, but each Add
        /// appends again, so a second call leaves duplicate entries in the lists.
        /// </summary>
        public static void MapLines()
        {
            _lineMapping["MDFe.infMDFe"] = "11000";
            _lineMapping["infMDFe.ide"] = "12000";
            _lineMapping["ide.infMunCarrega"] = "12100";
            _lineMapping["ide.infPercurso"] = "12200";
            _lineMapping["infMDFe.emit"] = "13000";
            _lineMapping["emit.enderEmit"] = "13100";
            _lineMapping["infMDFe.infModal"] = "13900";
            _lineMapping["infModal.rodo"] = "14000";
            _lineMapping["rodo.veicTracao"] = "14100";
            _lineMapping["veicTracao.prop"] = "14110";
            _lineMapping["veicTracao.condutor"] = "14120";
            _lineMapping["rodo.veicReboque"] = "14200";
            _lineMapping["veicReboque.prop"] = "14210";
            _lineMapping["rodo.valePed"] = "14300";
            _lineMapping["valePed.disp"] = "14310";
            _lineMapping["infModal.aereo"] = "15000";
            _lineMapping["infModal.aquav"] = "16000";
            _lineMapping["aquav.infTermCarreg"] = "16100";
            _lineMapping["aquav.infTermDescarreg"] = "16200";
            _lineMapping["aquav.infEmbComb"] = "16300";
            _lineMapping["infModal.ferrov"] = "17000";
            _lineMapping["ferrov.trem"] = "17100";
            _lineMapping["ferrov.vag"] = "17200";
            _lineMapping["infMDFe.infDoc"] = "18000";
            _lineMapping["infDoc.infMunDescarga"] = "18100";
            _lineMapping["infMunDescarga.infCTe"] = "18110";
            _lineMapping["infMunDescarga.infCT"] = "18120";
            _lineMapping["infMunDescarga.infNFe"] = "18130";
            _lineMapping["infMunDescarga.infNF"] = "18140";
            _lineMapping["infMunDescarga.infMDFeTransp"] = "18150";
            _lineMapping["infMDFeTransp.infUnidTransp"] = "18151";
            _lineMapping["infUnidTransp.lacUnidTransp"] = "18152";
            _lineMapping["infUnidTransp.infUnidCarga"] = "18153";
            _lineMapping["infUnidCarga.lacUnidCarga"] = "18154";
            _lineMapping["infMDFe.tot"] = "19000";
            _lineMapping["infMDFe.lacres"] = "20000";
            _lineMapping["infMDFe.autXML"] = "20500";
            _lineMapping["infMDFe.infAdic"] = "21000";
            _lineMapping["protMDFe.infProt"] = "40000";
            // Only field paths are marked as choices here: the CNPJ/CPF pairs under prop and
            // autXML.
            _choiceLineMapping.Add("prop.CNPJ");
            _choiceLineMapping.Add("prop.CPF");
            _choiceLineMapping.Add("autXML.CNPJ");
            _choiceLineMapping.Add("autXML.CPF");

            _fieldException.Add("ide.nProt");
            _fieldException.Add("ide.nProtCold");
            _fieldException.Add("ide.msgRePrint");
            _fieldException.Add("rodo.CIOTComplete");
        }

        public override string ConvertXmlToTxt(string xml)
        {
            var documento = XDocument.Parse(xml);
            // If FindElement returns null, ?. yields null and the concatenation below treats it as
            // empty, so input without protMDFe gives a wrapper holding only the MDFe element.
            var mdfe = documento.FindElement("MDFe")?.ToString();
            var protMdfe = documento.FindElement("protMDFe")?.ToString();

            // The wrapper name is the same literal that is passed to ProcessField below as the
            // root name.
            xml = "<mdfeProc100>" + mdfe + protMdfe + "</mdfeProc100>";

            var manifesto = (MDFeProcMDFe100VO)xml.Deserialize(typeof(MDFeProcMDFe100VO));
            var manifestoTxt = new StringBuilder();
            // The header reads versao through MDFe.infMDFe, so the deserialized object must have
            // both set; with versao "3.00" this record is "00000;3.00;ENVIO;".
            manifestoTxt.Append("00000;" + manifesto.MDFe.infMDFe.versao + ";ENVIO;");
            manifestoTxt.AppendLine();
            manifestoTxt.Append("00001;000000000000001;");
            manifestoTxt.AppendLine();
            // No line break follows, so the first output of ProcessField continues this "10000;"
            // record.
            manifestoTxt.Append("10000;");
            ProcessField(typeof(MDFeProcMDFe100VO), "mdfeProc100", string.Empty, string.Empty, manifesto, manifestoTxt);
            var textoManifestoRetorno = manifestoTxt.ToString();
            // ToString has already copied the text into a new string, so emptying the builder
            // leaves the returned value intact.
            manifestoTxt.Length = 0;
            manifestoTxt = null;

            return textoManifestoRetorno;

        }
    }
}
