/*
 * Appends the end tag of the imp element without reading the record; the opening tag and the
 * contents must already have been written by commands that run earlier.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeImpFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</imp>");
        }
    }
}
