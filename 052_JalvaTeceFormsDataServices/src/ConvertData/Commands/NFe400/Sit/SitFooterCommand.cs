/*
 * Closes the <consulta> element opened by SitHeaderCommand. It ignores its data, so it must be
 * queued after the header and every body command of the query.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Sit
{
    public class SitFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {

        public SitFooterCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</consulta>");
        }
    }
}
