/*
 * Appends the end tag of the documento element that CTeOSDocumentoHeaderCommand opens, without
 * reading the record; it must run after that header and after the commands that fill the element.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDocumentoFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        public CTeOSDocumentoFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</documento>");
        }
    }
}
