/*
 * Opens the itensDinamicos element with no attributes or child data. NFeItensDinamicosItemCommand
 * calls fill it, and NFeItensDinamicosFooterCommand must follow to close it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeItensDinamicosHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeItensDinamicosHeaderCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<itensDinamicos>");
        }
    }
}
