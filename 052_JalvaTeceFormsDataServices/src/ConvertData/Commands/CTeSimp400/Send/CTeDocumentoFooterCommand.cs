/*
 * Closes the documento group opened by CTeDocumentoHeaderCommand by appending its end tag; the
 * record's data goes to the base class and is not read here.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDocumentoFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeDocumentoFooterCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</documento>");
        }
    }
}
