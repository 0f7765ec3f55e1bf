/*
 * Converts a distribution-query response to text without reshaping the XML. The input is
 * deserialized directly into RetDistDFeVO, and a header carrying the object's versao is written.
 * The object is then passed to the base class's ProcessField. The static tables give the line
 * codes, choice members and excluded members that ProcessField receives through the overridden
 * properties.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.Events
{
    public class TransformToTxtDFe : AbstractTransformXmlToTxt
    {
        #region Fields
        
        /// <summary>
        /// Static, so it is shared by all instances and filled once by the static constructor.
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

        static TransformToTxtDFe()
        {
            MapLines();
        }

        #endregion Constructors

        #region Public Methods and Operators

        public static void MapLines()
        {
            // Unlike the other keys, this one has nothing before the dot.
            _lineMapping[".retDistDFeInt"] = "1000";
            _lineMapping["loteDistDFeInt.resNFe"] = "1100";

            // CNPJ and CPF under resNFe are listed as choice members.
            _choiceLineMapping.Add("resNFe.CNPJ");
            _choiceLineMapping.Add("resNFe.CPF");

            // The root's versao is already written into the header from data.versao. Both entries
            // here are listed as excluded members.
            _fieldException.Add("retDistDFeInt.versao");
            _fieldException.Add("loteDistDFeInt.docZip");
        }

        /// <summary>
        /// Deserialize may fail on input that does not match RetDistDFeVO, and then no text is
        /// built.
        /// </summary>
        public override string ConvertXmlToTxt(string xml)
        {
            //Converts the xml in an object
            RetDistDFeVO data = (RetDistDFeVO)xml.Deserialize(typeof(RetDistDFeVO));

            //Process the object fields
            StringBuilder txtFile = new StringBuilder();   
            
            //Create the file header
            txtFile.Append($"0000;{data.versao};CONSULTADFE");
            
            //Processes all fields and creates the file
            ProcessField(typeof(RetDistDFeVO), "retDistDFeInt", string.Empty, string.Empty, data, txtFile);

            //Free the StringBuilder memory
            var result = txtFile.ToString();
            // result was taken before this step, so the returned text is unaffected.
            txtFile.Length = 0;
            txtFile = null;
            return result;
        }

        #endregion Public Methods and Operators
    }
}
