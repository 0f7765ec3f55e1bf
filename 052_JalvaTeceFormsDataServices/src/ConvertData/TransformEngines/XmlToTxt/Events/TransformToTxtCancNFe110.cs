/*
 * Turns a cancellation XML document into a semicolon-separated text file. ConvertXmlToTxt parses
 * the input and reads the procCancNFe version and the infCanc Id for the header. It copies the
 * infCanc and retCancNFe elements into a new procCancNFe110 wrapper, deserializes that into
 * NFeProcCancNFe110VO, and passes the object and the header builder to the base class's
 * ProcessField. The line-code and choice tables are static and are filled once by the static
 * constructor, so every instance shares them.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe110;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.Events
{
    public class TransformToTxtCancNFe110 : AbstractTransformXmlToTxt
    {
        #region Fields
        
        /// <summary>
        /// Keys join a parent and a member name, such as "cancNFe.infCanc", and values are line
        /// codes.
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

        /// <summary>
        /// Runs once before the type is first used, so the tables are filled before any
        /// ConvertXmlToTxt call.
        /// </summary>
        static TransformToTxtCancNFe110()
        {
            MapLines();
        }

        #endregion Constructors

        #region Public Methods and Operators

        /// <summary>
        /// The indexer writes can be repeated without changing the line mapping, but each further
        /// call appends the four choice entries again.
        /// </summary>
        public static void MapLines()
        {
            //NFe
            _lineMapping["cancNFe.infCanc"] = "1100";
            _lineMapping["retCancNFe.infCanc"] = "40000;";

            //Choices
            _choiceLineMapping.Add("procCancNFe.versao");
            _choiceLineMapping.Add("infCanc.Id");
            _choiceLineMapping.Add("cancNFe.versao");
            _choiceLineMapping.Add("retCancNFe.versao");
        }

        public override string ConvertXmlToTxt(string xml)
        {
            //Get the versions of the xml and product
            XDocument XmlDoc = XDocument.Parse(xml);
            // If procCancNFe is absent, Versao is null and the header renders as
            // "0000;;CANCELAMENTO;".
            var Versao = XmlDoc.FindElement("procCancNFe")?.FindAttribute("versao").ValueOrDefault();
            var ChNFe = XmlDoc.FindElement("infCanc")?.FindAttribute("Id").ValueOrDefault();

            //Defines xml string
            var retCancNFe = XmlDoc.FindElement("retCancNFe")?.ToString();
            var cancNFe = XmlDoc.FindElement("infCanc")?.ToString();
            // Only the infCanc subtree goes inside the new cancNFe element, so anything else in
            // the source cancNFe is dropped. A missing infCanc leaves an empty cancNFe element.
            xml = $"<procCancNFe110><cancNFe>{cancNFe}</cancNFe>{retCancNFe}</procCancNFe110>";

            //Converts the xml in an object
            NFeProcCancNFe110VO data = (NFeProcCancNFe110VO)xml.Deserialize(typeof(NFeProcCancNFe110VO));

            //Process the object fields
            StringBuilder txtFile = new StringBuilder();

            //Create the file header
            txtFile.Append($"0000;{Versao};CANCELAMENTO;");
            txtFile.AppendLine();
            txtFile.Append($"1000;{ChNFe};");

            //Processes all fields and creates the file
            ProcessField(typeof(NFeProcCancNFe110VO), "procCancNFe", string.Empty, string.Empty, data, txtFile);
            
            //Free the StringBuilder memory
            var result = txtFile.ToString();
            // result is read before the builder is cleared, so clearing it does not change the
            // returned string.
            txtFile.Length = 0;
            txtFile = null;
            return result;
        }

        #endregion Public Methods and Operators
    }
}
