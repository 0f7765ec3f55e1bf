/*
 * Appends the closing ide tag and reads no data. It must be executed after the ide header and
 * every command that writes into that group, or those elements fall outside ide.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeIdeFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeIdeFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ide>");
        }
    }
}
