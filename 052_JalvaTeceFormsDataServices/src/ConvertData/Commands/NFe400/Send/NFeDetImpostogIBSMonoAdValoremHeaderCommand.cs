/*
 * Opens <gIBSMonoAdValorem> in the shared builder, to be closed later by
 * NFeDetImpostogIBSMonoAdValoremFooterCommand. Data is not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSMonoAdValoremHeaderCommand: AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostogIBSMonoAdValoremHeaderCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("<gIBSMonoAdValorem>");
        }
    }
}
