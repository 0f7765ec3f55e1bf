/*
 * Appends the opening <cobr> tag that NFeCobrFooterCommand later closes. Data is never read here.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System.Text;

    public class NFeCobrHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {

        public NFeCobrHeaderCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            // Fixed text with no parsing, so no error path exists.
            sb.Append("<cobr>");
        }
    }
}
