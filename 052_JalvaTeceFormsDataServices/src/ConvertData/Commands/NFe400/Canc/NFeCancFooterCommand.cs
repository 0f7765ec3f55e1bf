/*
 * Closes the cancNFe root element that NFeCancHeaderCommand opens. No field of its line is read,
 * so it has to run after all inner infCanc output.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Canc
{
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeCancFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeCancFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</cancNFe>");
        }
    }
}
