/*
 * Closes the ide element by appending "</ide>"; it reads no fields and must come after the ide
 * header and any ide child commands.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeIdeFooterCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeIdeFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ide>");
        }
    }
}
