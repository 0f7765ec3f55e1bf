/*
 * Closes the distDFeInt root element that NFeDFeHeaderCommand opens. No data from its line is
 * used, so it must follow the middle and query commands' output.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.DFe
{
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeDFeFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDFeFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</distDFeInt>");
        }
    }
}
