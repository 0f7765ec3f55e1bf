/*
 * Opens a documento element by appending its start tag and leaves it open for
 * NFeDocumentoFooterCommand to close; the record data is not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDocumentoHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeDocumentoHeaderCommand(string data) : base(data)
        {
        }
        #endregion
        
        public void Execute(StringBuilder sb)
        {
            sb.Append("<documento>");
        }
    }
}
