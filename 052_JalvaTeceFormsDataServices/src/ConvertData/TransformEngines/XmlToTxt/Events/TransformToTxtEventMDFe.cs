/*
 * Converts a manifest event document into text, in the same pattern as the transport event
 * converter but with five-digit codes. ConvertXmlToTxt reads the eventoMDFe version and rebuilds
 * the XML around the copied infEvento and retEventoMDFe. It deserializes the result into
 * MDFeProcEventoMDFeVO and writes two header lines. It then passes the object to the base class's
 * ProcessField and finally inserts the version after each code from 30000 to 36000 that starts a
 * line. The static tables, filled once by the static constructor, hold the line codes, excluded
 * members and choice members.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.Events
{
    public class TransformToTxtEventMDFe : AbstractTransformXmlToTxt
    {
        #region Fields
        
        /// <summary>
        /// Static and shared by all instances, with keys written as "parent.member".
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

        static TransformToTxtEventMDFe()
        {
            // Runs once, so the tables are filled before the first conversion.
            MapLines();
        }

        #endregion Constructors

        #region Public Methods and Operators

        public static void MapLines()
        {
            // Unlike the transport event converter, the eventoMDFe element under the root has its
            // own line code here.
            _lineMapping["procEventoMDFe.eventoMDFe"] = "20000";
            _lineMapping["eventoMDFe.infEvento"] = "21000";
            _lineMapping["detEvento.evCancMDFe"] = "30000";
            _lineMapping["detEvento.evEncMDFe"] = "31000";
            _lineMapping["detEvento.evIncCondutorMDFe"] = "32000";
            _lineMapping["evIncCondutorMDFe.condutor"] = "32100";
            _lineMapping["detEvento.evIncDFeMDFe"] = "33000";
            _lineMapping["evIncDFeMDFe.infDoc"] = "33100";
            _lineMapping["detEvento.evPagtoOperMDFe"] = "34000";
            _lineMapping["evPagtoOperMDFe.infPag"] = "34100";
            _lineMapping["detEvento.evConfirmaServMDFe"] = "35000";
            _lineMapping["detEvento.evAlteracaoPagtoServMDFe"] = "36000";
            _lineMapping["retEventoMDFe.infEvento"] = "40000";
            // Excluded members are the Line and LineNumber members of the event classes, plus the
            // versao attributes.
            _fieldException.Add("procEventoMDFe.versao");            
            _fieldException.Add("eventoMDFe.LineNumber");
            _fieldException.Add("eventoMDFe.Line");            
            _fieldException.Add("infEvento.LineNumber");
            _fieldException.Add("infEvento.Line");
            _fieldException.Add("retEventoMDFe.versao");
            _fieldException.Add("detEvento.Line");
            _fieldException.Add("detEvento.LineNumber");
            _fieldException.Add("evCancMDFe.Line");
            _fieldException.Add("evCancMDFe.LineNumber");
            _fieldException.Add("evEncMDFe.Line");
            _fieldException.Add("evEncMDFe.LineNumber");
            _fieldException.Add("evIncCondutorMDFe.Line");
            _fieldException.Add("evIncCondutorMDFe.LineNumber");
            _fieldException.Add("condutor.Line");
            _fieldException.Add("condutor.LineNumber");
            _fieldException.Add("evIncDFeMDFe.Line");
            _fieldException.Add("evIncDFeMDFe.LineNumber");
            _fieldException.Add("infDoc.Line");
            _fieldException.Add("infDoc.LineNumber");
            _fieldException.Add("evConfirmaServMDFe.Line");
            _fieldException.Add("evConfirmaServMDFe.LineNumber");
            _fieldException.Add("evAlteracaoPagtoServMDFe.Line");
            _fieldException.Add("evAlteracaoPagtoServMDFe.LineNumber");
            _fieldException.Add("detEvento.versao");

            // These members are alternatives: CNPJ or CPF for infEvento, and CNPJ, CPF or
            // idEstrangeiro for infPag.
            _choiceLineMapping.Add("infEvento.CNPJ");
            _choiceLineMapping.Add("infEvento.CPF");
            _choiceLineMapping.Add("infPag.CNPJ");
            _choiceLineMapping.Add("infPag.CPF");
            _choiceLineMapping.Add("infPag.idEstrangeiro");
        }

        /// <summary>
        /// The version is read from the parsed input before xml is overwritten, and the regex step
        /// runs only after ProcessField has filled the builder.
        /// </summary>
        public override string ConvertXmlToTxt(string xml)
        {
            //Get the version of the Event
            XDocument XmlDoc = XDocument.Parse(xml);
            // If eventoMDFe is absent, Versao is null and the header reads "00000;;EVENTO".
            var Versao = XmlDoc.FindElement("eventoMDFe")?.
                FindAttribute("versao").ValueOrDefault();

            //Defines xml string
            var infEvento = XmlDoc.FindElement("infEvento")?.ToString();
            var retEventoMDFe = XmlDoc.FindElement("retEventoMDFe")?.ToString();

            // Because only infEvento's subtree is copied, versao is written onto the rebuilt
            // eventoMDFe by hand. A missing retEventoMDFe leaves nothing after eventoMDFe.
            xml = $"<procEventoMDFe xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><eventoMDFe versao=\"{Versao}\">{infEvento}</eventoMDFe>{retEventoMDFe}</procEventoMDFe>";

            //Converts the xml in an object
            MDFeProcEventoMDFeVO data = 
                (MDFeProcEventoMDFeVO)xml.Deserialize(typeof(MDFeProcEventoMDFeVO));

            //Process the object fields
            StringBuilder txtFile = new StringBuilder();

            //Create the file header
            txtFile.Append($"00000;{Versao};EVENTO");
            // The header codes have five digits to match the codes in the mapping.
            txtFile.AppendLine();
            // A fixed second header line that is the same for every input.
            txtFile.Append($"10000;000000000000001");

            //Processes all fields and creates the file
            ProcessField(typeof(MDFeProcEventoMDFeVO), "procEventoMDFe", 
                string.Empty, string.Empty, data, txtFile);

            // Detail lines get the version as their first field after the code. Only codes at
            // the start of a line are matched.
            var result = Regex.Replace(txtFile.ToString(), "^3[0-6]000;",
                m => m.Value + Versao + ";", RegexOptions.Multiline);
            
            //Free the StringBuilder memory            
            txtFile.Length = 0;
            // result already holds the regex output, so clearing the builder does not change it.
            txtFile = null;

            // For example, "31000;x" becomes "31000;<Versao>;x", while "32100;" and "40000;" lines
            // stay unchanged because they do not match 3[0-6]000.
            return result;
        }

        #endregion Public Methods and Operators
    }
}
