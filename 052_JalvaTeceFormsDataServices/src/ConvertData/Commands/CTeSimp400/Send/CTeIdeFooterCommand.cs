/*
 * Closes the ide group by appending its end tag, pairing with CTeIdeHeaderCommand, which opens ide
 * and leaves it open for other commands to add tags.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeIdeFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        
        public CTeIdeFooterCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ide>");
        }
    }
}
