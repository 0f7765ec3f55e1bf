/*
 * Opens the documento group by appending its start tag without reading the record;
 * CTeDocumentoFooterCommand appends the matching end tag, so the two must be paired.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDocumentoHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeDocumentoHeaderCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<documento>");
        }
    }
}
