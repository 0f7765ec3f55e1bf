/*
 * Writes the opening <imposto> tag into the shared StringBuilder. Execute ignores the data passed
 * to the constructor and appends nothing else.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoHeaderCommand: AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoHeaderCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("<imposto>");
        }
    }   
}
