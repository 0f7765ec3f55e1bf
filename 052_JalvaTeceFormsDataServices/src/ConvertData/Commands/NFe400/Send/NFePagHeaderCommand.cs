/*
 * Opens the pag element without reading its data line. NFePagFooterCommand later writes the
 * optional vTroco and closes it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFePagHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePagHeaderCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<pag>");
        }
    }
}
