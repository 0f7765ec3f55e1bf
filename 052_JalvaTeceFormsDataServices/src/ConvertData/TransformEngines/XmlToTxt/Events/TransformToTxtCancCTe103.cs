/*
 * Turns a CTe cancellation XML into the semicolon-delimited text layout. ConvertXmlToTxt reads the
 * version from cancCTe, copies an infCanc element and the retCancCTe element into a procCancCTe103
 * wrapper, deserializes that into CTeProcCancCTe103VO, writes the 00000 header and passes the
 * object and the builder to the inherited ProcessField. The tables that MapLines fills are static,
 * shared by every instance and read by the base class through the overridden properties.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.Events
{
    public class TransformToTxtCancCTe103 : AbstractTransformXmlToTxt
    {
        #region Propriedades

        /// <summary>
        /// Static, so every instance shares it; the static constructor fills it once, before the
        /// first instance is created or any static member is used.
        /// </summary>
        private static IDictionary<string, string> _lineMapping = new Dictionary<string, string>();
        private static List<string> _choiceLineMapping = new List<string>();
        private static List<string> _fieldException = new List<string>();
        private static List<string> _newLinesException = new List<string>();
        private static Dictionary<string, int> _abFields = new Dictionary<string, int>();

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
        

        #endregion

        #region Construtores
        
        static TransformToTxtCancCTe103()
        {
            MapLines();
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Keys are dotted element paths: cancCTe.infCanc gets record 00010 and retCancCTe.infCanc
        /// gets 40000. A second call would append duplicate choice entries.
        /// </summary>
        public static void MapLines()
        {
            _lineMapping["cancCTe.infCanc"] = "00010";
            _lineMapping["retCancCTe.infCanc"] = "40000";

            _choiceLineMapping.Add("procCancCTe.versao");
            _choiceLineMapping.Add("infCanc.Id");
            _choiceLineMapping.Add("cancCTe.versao");
            _choiceLineMapping.Add("retCancCTe.versao");

        }

        public override string ConvertXmlToTxt(string xml)
        {
            XDocument xML = XDocument.Parse(xml);

            // If cancCTe is absent, versao is null and concatenation turns it into empty text, so
            // the header becomes 00000;;CANCELAMENTO;.
            string versao = xML.FindElement("cancCTe")?.FindAttribute("versao").ValueOrDefault();
            string retCancNF = xML.FindElement("retCancCTe")?.ToString();
            string infCanc = xML.FindElement("infCanc")?.ToString();

            // Null parts concatenate as empty text, so a missing retCancCTe leaves only cancCTe in
            // the wrapper, and a missing infCanc leaves cancCTe empty.
            xml = "<procCancCTe103><cancCTe>" + infCanc + "</cancCTe>" + retCancNF + "</procCancCTe103>";

            CTeProcCancCTe103VO xMLObject = (CTeProcCancCTe103VO)xml.Deserialize(typeof(CTeProcCancCTe103VO));

            StringBuilder retorno = new StringBuilder();
            retorno.Append("00000;" + versao + ";CANCELAMENTO;"); //Campo 2 do layout = Versão da Mensagem            

            // The root name given is procCancCTe, the prefix of the procCancCTe.versao choice
            // entry. The result is the header plus whatever ProcessField appends to retorno.
            base.ProcessField(typeof(CTeProcCancCTe103VO), "procCancCTe", string.Empty, string.Empty, xMLObject, retorno);

            // ToString builds a separate string, so emptying the builder afterwards leaves rt
            // unchanged.
            string rt = retorno.ToString();
            retorno.Length = 0;
            retorno = null;

            return rt;
        }

        #endregion
    }
}
