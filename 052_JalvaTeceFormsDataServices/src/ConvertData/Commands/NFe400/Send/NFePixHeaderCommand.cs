/*
 * Opens the pix element without reading its data line. The matching close comes from
 * NFePixFooterCommand, which must run after any nested content.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFePixHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixHeaderCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<pix>");
        }
    }
}
