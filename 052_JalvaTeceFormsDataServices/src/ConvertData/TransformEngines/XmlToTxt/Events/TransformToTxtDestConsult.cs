/*
 * Converts a recipient-query response to text. The input is deserialized directly into
 * RetConsNFeDestVO, a header with the object's versao is written, and the object goes to the base
 * class's ProcessField together with the builder. The three result kinds under ret each have their
 * own line code and are also listed as choices. The static tables are filled once by the static
 * constructor and are shared by every instance.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.Events
{
    public class TransformToTxtDestConsult : AbstractTransformXmlToTxt
    {
        #region Fields
        
        /// <summary>
        /// Maps "parent.member" keys to line codes: for example, "ret.resCanc" maps to "1200".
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

        static TransformToTxtDestConsult()
        {
            // Runs once, so the tables are complete before any conversion.
            MapLines();
        }

        #endregion Constructors

        #region Public Methods and Operators

        public static void MapLines()
        {
            // Unlike the other keys, this one has nothing before the dot.
            _lineMapping[".retConsNFeDest"] = "1000";
            _lineMapping["ret.resNFe"] = "1100";
            _lineMapping["ret.resCanc"] = "1200";
            _lineMapping["ret.resCCe"] = "1300";

            // Each of these members also has a line code above, so it appears in both tables.
            _choiceLineMapping.Add("ret.resNFe");
            _choiceLineMapping.Add("ret.resCanc");
            _choiceLineMapping.Add("ret.resCCe");

            // The root's versao is already written into the header from data.versao.
            _fieldException.Add("retConsNFeDest.versao");
        }

        /// <summary>
        /// No line break is added after the header, so whatever ProcessField writes first follows
        /// "RETCONSULTADEST" directly in the builder.
        /// </summary>
        public override string ConvertXmlToTxt(string xml)
        {
            //Converts the xml in an object
            RetConsNFeDestVO data = (RetConsNFeDestVO)xml.Deserialize(typeof(RetConsNFeDestVO));

            //Process the object fields
            StringBuilder txtFile = new StringBuilder();   
            
            //Create the file header
            txtFile.Append($"0000;{data.versao};RETCONSULTADEST");
            
            //Processes all fields and creates the file
            ProcessField(typeof(RetConsNFeDestVO), "retConsNFeDest", string.Empty, string.Empty, data, txtFile);

            //Free the StringBuilder memory
            var result = txtFile.ToString();
            // The returned string was already taken, so clearing does not affect it.
            txtFile.Length = 0;
            txtFile = null;
            return result;
        }

        #endregion Public Methods and Operators
    }
}
