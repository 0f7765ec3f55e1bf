/*
 * Closes the imp element by appending its end tag. The data string is unused, so this must run
 * after the commands that fill imp.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpFooterCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeImpFooterCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</imp>");
        }
    }
}
