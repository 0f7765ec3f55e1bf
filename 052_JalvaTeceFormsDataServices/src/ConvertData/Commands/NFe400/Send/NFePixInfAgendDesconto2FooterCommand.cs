/*
 * Writes only the closing desconto2 tag, which pairs with the second-discount header command. Its
 * data line is never read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NfePixInfAgendDesconto2FooterCommand
    /// </summary>
    public class NFePixInfAgendDesconto2FooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixInfAgendDesconto2FooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append(@"</desconto2>");
        }

    }
}
