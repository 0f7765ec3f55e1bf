/*
 * Closes a documento element by appending its end tag; the record data is not read. It pairs with
 * NFeDocumentoHeaderCommand and must follow the commands that write the document's contents.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDocumentoFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeDocumentoFooterCommand(string data) : base(data)
        {
        }
        #endregion
        
        public void Execute(StringBuilder sb)
        {
                   
            sb.Append("</documento>");
        }
    }
}
