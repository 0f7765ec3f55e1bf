/*
 * Appends only the opening camposPrimeiraVia tag, which NFeBoletoCamposPrimeiraViaFooterCommand
 * closes; the constructor's data is not read and no fields are written here.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoCamposPrimeiraViaHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeBoletoCamposPrimeiraViaHeaderCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<camposPrimeiraVia>");
        }
    }
}
