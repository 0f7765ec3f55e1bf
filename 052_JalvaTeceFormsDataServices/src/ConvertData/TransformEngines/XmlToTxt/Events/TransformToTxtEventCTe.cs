/*
 * Converts a transport event document into text. ConvertXmlToTxt reads the eventoCTe version and
 * rebuilds the XML as a procEventoCTe wrapper holding eventoCTe, the copied infEvento and
 * retEventoCTe. It then deserializes the wrapper into CTeProcEventoCTeVO and lets the base class's
 * ProcessField write the lines after a header. A final regex pass inserts the version as the first
 * field of lines whose codes are listed. The static tables, filled once by the static constructor,
 * pair each event-detail type with a line code and list the Line, LineNumber and version members
 * that are excluded.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.Events
{
    public class TransformToTxtEventCTe : AbstractTransformXmlToTxt
    {
        #region Fields
        
        /// <summary>
        /// Keys join a parent and a member name, and values are line codes. The field is static, so
        /// all instances share it.
        /// </summary>
        private static IDictionary<string, string> _lineMapping = new Dictionary<string, string>();
        private static List<string> _choiceLineMapping = new List<string>();
        private static List<string> _fieldException = new List<string>();
        private static List<string> _newLinesException = new List<string>();
        private static Dictionary<string, int> _abFields = new Dictionary<string, int>();

        #endregion Fields

        #region Public Properties

        public override IDictionary<string, string> LineMapping => _lineMapping;
        public override List<string> ChoiceLineMapping => _choiceLineMapping;
        public override List<string> FieldException => _fieldException;
        public override List<string> NewLineException => _newLinesException;
        public override Dictionary<string, int> ABFields => _abFields;

        #endregion Public Properties

        #region Constructors

        static TransformToTxtEventCTe()
        {
            // Fills the tables before the type's first use; the tables are not rebuilt later.
            MapLines();
        }

        #endregion Constructors

        #region Public Methods and Operators

        public static void MapLines()
        {
            // Nested members get codes under their parent's, such as evGTV at 6000, infGTV at 6100
            // and infGTV.rem at 6120.
            _lineMapping["eventoCTe.infEvento"] = "1000";
            _lineMapping["detEvento.evCancCTe"] = "2000";
            _lineMapping["detEvento.evCCeCTe"] = "3000";
            _lineMapping["evCCeCTe.infCorrecao"] = "3100";
            _lineMapping["detEvento.evRegMultimodal"] = "4000";
            _lineMapping["detEvento.evPrestDesacordo"] = "5000";
            _lineMapping["detEvento.evCancPrestDesacordo"] = "5500";
            _lineMapping["retEventoCTe.infEvento"] = "40000";
            _lineMapping["detEvento.evGTV"] = "6000";
            _lineMapping["evGTV.infGTV"] = "6100";
            _lineMapping["infGTV.infEspecie"] = "6110";
            _lineMapping["infGTV.rem"] = "6120";
            _lineMapping["infGTV.dest"] = "6130";
            _lineMapping["detEvento.evCECTe"] = "7000";
            _lineMapping["evCECTe.infEntrega"] = "7100";
            _lineMapping["detEvento.evCancCECTe"] = "8000";
            _lineMapping["detEvento.evIECTe"] = "9000";
            _lineMapping["evIECTe.infEntrega"] = "9100";
            _lineMapping["detEvento.evCancIECTe"] = "9500";
            _lineMapping["detEvento.evVincPgto"] = "9600";
            _lineMapping["evVincPgto.pgto"] = "9610";
            _lineMapping["detEvento.evCancVincPgto"] = "9700";

            // Repeated calls to MapLines append duplicates here, because List.Add does not check
            // for existing entries.
            _fieldException.Add("procEventoCTe.versao");
            _fieldException.Add("eventoCTe.LineNumber");
            _fieldException.Add("eventoCTe.Line");
            _fieldException.Add("eventoCTe.versao");
            _fieldException.Add("eventoCTe.tempoLimite");            
            _fieldException.Add("infEvento.LineNumber");
            _fieldException.Add("infEvento.Line");
            _fieldException.Add("retEvento.versao");
            _fieldException.Add("retEventoCTe.versao");
            _fieldException.Add("detEvento.Line");
            _fieldException.Add("detEvento.LineNumber");
            _fieldException.Add("evCancCTe.Line");
            _fieldException.Add("evCancCTe.LineNumber");
            _fieldException.Add("evCCeCTe.Line");
            _fieldException.Add("evCCeCTe.LineNumber");
            // xCondUso of evCCeCTe is listed as an excluded member, alongside the Line and
            // LineNumber entries.
            _fieldException.Add("evCCeCTe.xCondUso");
            _fieldException.Add("evRegMultimodal.Line");
            _fieldException.Add("evRegMultimodal.LineNumber");
            _fieldException.Add("infCorrecao.Line");
            _fieldException.Add("infCorrecao.LineNumber");
            _fieldException.Add("detEvento.versao");
            _fieldException.Add("evCECTe.Line");
            _fieldException.Add("evCECTe.LineNumber");
            _fieldException.Add("infEntrega.Line");
            _fieldException.Add("infEntrega.LineNumber");
            _fieldException.Add("evCancPrestDesacordo.Line");
            _fieldException.Add("evCancPrestDesacordo.LineNumber");
            _fieldException.Add("evIECTe.Line");
            _fieldException.Add("evIECTe.LineNumber");
            _fieldException.Add("evCancIECTe.Line");
            _fieldException.Add("evCancIECTe.LineNumber");
            _fieldException.Add("evVincPgto.Line");
            _fieldException.Add("evVincPgto.LineNumber");
            _fieldException.Add("pgto.Line");
            _fieldException.Add("pgto.LineNumber");
            _fieldException.Add("evCancVincPgto.Line");
            _fieldException.Add("evCancVincPgto.LineNumber");
        }

        /// <summary>
        /// The order of steps matters: the version must be read from the parsed input before xml is
        /// replaced by the rebuilt wrapper, and the regex needs the finished builder text.
        /// </summary>
        public override string ConvertXmlToTxt(string xml)
        {
            //Get the version of the Event
            XDocument XmlDoc = XDocument.Parse(xml);
            // If eventoCTe or its versao is missing, Versao is null. The wrapper then gets
            // versao="", the header becomes "0000;;EVENTO", and the regex turns "2000;abc" into
            // "2000;;abc".
            var Versao = XmlDoc.FindElement("eventoCTe")?.FindAttribute("versao").ValueOrDefault();

            //Defines xml string
            var infEvento = XmlDoc.FindElement("infEvento")?.ToString();
            var retEventoCTe = XmlDoc.FindElement("retEventoCTe")?.ToString();
            // Only infEvento's subtree is copied, so the wrapper puts versao back onto eventoCTe
            // by hand. A missing infEvento or retEventoCTe leaves that part empty.
            xml = $"<procEventoCTe xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><eventoCTe versao=\"{Versao}\">{infEvento}</eventoCTe>{retEventoCTe}</procEventoCTe>";

            //Converts the xml in an object
            CTeProcEventoCTeVO data = (CTeProcEventoCTeVO)xml.Deserialize(typeof(CTeProcEventoCTeVO));

            //Process the object fields
            StringBuilder txtFile = new StringBuilder();

            //Create the file header
            txtFile.Append($"0000;{Versao};EVENTO");

            //Processes all fields and creates the file
            ProcessField(typeof(CTeProcEventoCTeVO), "procEventoCTe", string.Empty, string.Empty, data, txtFile);

            // Each event-detail line gets the version as its first field, for example "2000;abc"
            // becomes "2000;<Versao>;abc". Only codes at the start of a line are matched.
            var result = Regex.Replace(txtFile.ToString(), "^(2000|3000|4000|5000|5500|7000|8000|9000|9500|9600|9700);",
                m => m.Value + Versao + ";", RegexOptions.Multiline);
            
            //Free the StringBuilder memory
            txtFile.Length = 0;
            // The cleared builder no longer matters, because result holds the regex output.
            txtFile = null;
            // Codes not in the regex list, such as 3100 or 40000, come back without the added
            // version field.
            return result;
        }

        #endregion Public Methods and Operators
    }
}
