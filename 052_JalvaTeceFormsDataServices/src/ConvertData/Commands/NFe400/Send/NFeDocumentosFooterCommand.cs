/*
 * Closes the documentos element, which contains the documento elements, by appending its end tag.
 * The record data is not read, and this command pairs with NFeDocumentosHeaderCommand.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDocumentosFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeDocumentosFooterCommand(string data) : base(data)
        {
        }
        #endregion
        
        public void Execute(StringBuilder sb)
        {
                   
            sb.Append("</documentos>");
        }
    }
}
