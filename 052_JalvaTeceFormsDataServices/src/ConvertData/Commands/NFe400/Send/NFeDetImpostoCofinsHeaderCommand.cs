/*
 * Opens the <COFINS> group in the shared StringBuilder. Execute ignores its data; the tax detail
 * commands and then the COFINS footer command must append after it to complete the element.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.Commands;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System.Text;

    public class NFeDetImpostoCofinsHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoCofinsHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<COFINS>");
        }
    }
}
