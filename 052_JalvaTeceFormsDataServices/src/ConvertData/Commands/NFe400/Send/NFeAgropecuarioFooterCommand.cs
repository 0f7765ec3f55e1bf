/*
 * Closes the <agropecuario> element. It ignores its data, so it only produces valid nesting when
 * queued after the opening command and all child commands of that element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeAgropecuarioFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeAgropecuarioFooterCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</agropecuario>");
        }
    }
}
