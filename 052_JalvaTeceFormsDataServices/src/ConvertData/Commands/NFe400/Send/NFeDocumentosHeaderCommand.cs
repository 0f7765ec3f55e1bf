/*
 * Opens the documentos container element and leaves it open; the record data is not read.
 * NFeDocumentosFooterCommand appends the matching end tag after the documento elements.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDocumentosHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeDocumentosHeaderCommand(string data) : base(data)
        {
        }
        #endregion
        
        public void Execute(StringBuilder sb)
        {
            sb.Append("<documentos>");
        }
    }
}
