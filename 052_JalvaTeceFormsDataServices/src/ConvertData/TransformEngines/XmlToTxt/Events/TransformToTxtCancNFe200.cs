/*
 * Turns a cancellation XML document into a semicolon-separated text file in the same way as the
 * 110 converter, but deserializes into NFeProcCancNFe200VO. It takes the header version from the
 * cancNFe element's versao attribute. The rebuilt wrapper root is named procCancNFe, and
 * ProcessField receives that same root name. The static tables are filled once by the static
 * constructor and are exposed through the overridden properties to the base class.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.Events
{
    public class TransformToTxtCancNFe200 : AbstractTransformXmlToTxt
    {
        #region Fields
        
        /// <summary>
        /// Keys join a parent and a member name, such as "retCancNFe.infCanc", and values are line
        /// codes. The field is static, so all instances share it.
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
        /// Fills the tables once, before the first instance or static member is used.
        /// </summary>
        static TransformToTxtCancNFe200()
        {
            MapLines();
        }

        #endregion Constructors

        #region Public Methods and Operators

        /// <summary>
        /// Calling this again leaves the line mapping unchanged but adds duplicate choice entries.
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
            // A missing cancNFe element leaves Versao null, so the header becomes
            // "0000;;CANCELAMENTO;".
            var Versao = XmlDoc.FindElement("cancNFe")?.FindAttribute("versao").ValueOrDefault();
            var ChNFe = XmlDoc.FindElement("infCanc")?.FindAttribute("Id").ValueOrDefault();

            //Defines xml string
            var retCancNFe = XmlDoc.FindElement("retCancNFe")?.ToString();
            var cancNFe = XmlDoc.FindElement("infCanc")?.ToString();
            // Only infCanc's subtree goes into the new cancNFe, so other children of the source
            // cancNFe are left out. When retCancNFe is missing, nothing follows the cancNFe
            // element.
            xml = $"<procCancNFe><cancNFe>{cancNFe}</cancNFe>{retCancNFe}</procCancNFe>";

            //Converts the xml in an object
            NFeProcCancNFe200VO data = (NFeProcCancNFe200VO)xml.Deserialize(typeof(NFeProcCancNFe200VO));

            //Process the object fields
            StringBuilder txtFile = new StringBuilder();

            //Create the file header
            txtFile.Append($"0000;{Versao};CANCELAMENTO;");
            txtFile.AppendLine();
            txtFile.Append($"1000;{ChNFe};");

            //Processes all fields and creates the file
            ProcessField(typeof(NFeProcCancNFe200VO), "procCancNFe", string.Empty, string.Empty, data, txtFile);
            
            //Free the StringBuilder memory
            var result = txtFile.ToString();
            // The returned string was taken before this clearing step, so the clearing does not
            // affect it.
            txtFile.Length = 0;
            txtFile = null;
            return result;
        }

        #endregion Public Methods and Operators
    }
}
