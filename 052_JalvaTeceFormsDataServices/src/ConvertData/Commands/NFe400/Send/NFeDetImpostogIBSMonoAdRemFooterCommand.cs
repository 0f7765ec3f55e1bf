/*
 * Appends only the closing </gIBSMonoAdRem> tag, ignores its data line, and expects that element
 * to be open already in the builder.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSMonoAdRemFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostogIBSMonoAdRemFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</gIBSMonoAdRem>");
        }
    }
}
