/*
 * Writes only the closing transp tag, which ends the transport section. The data line passed to
 * the constructor is never read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFE400_X46_DadosTranspFooterCommand
    /// </summary>
    public class NFeTranspFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeTranspFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            // Must run after every command that writes content inside transp, such as the balsa
            // command.
            sb.Append(@"</transp>");
        }
    }
}
