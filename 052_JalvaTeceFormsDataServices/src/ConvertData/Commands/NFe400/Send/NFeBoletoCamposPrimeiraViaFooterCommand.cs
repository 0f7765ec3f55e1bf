/*
 * Appends only the closing camposPrimeiraVia tag, which matches the opening tag written by
 * NFeBoletoCamposPrimeiraViaHeaderCommand; the constructor's data is not read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoCamposPrimeiraViaFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeBoletoCamposPrimeiraViaFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</camposPrimeiraVia>");
        }
    }
}
