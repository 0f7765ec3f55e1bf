/*
 * Closes the infCanc element opened by NFeCancInfHeaderCommand. It reads nothing from its line, so
 * the body tags must be written before it runs.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Canc
{
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeCancInfFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeCancInfFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infCanc>");
        }
    }
}
