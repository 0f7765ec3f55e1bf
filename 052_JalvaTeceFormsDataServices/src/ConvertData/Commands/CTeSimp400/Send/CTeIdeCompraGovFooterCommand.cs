/*
 * Closes the gCompraGov group by appending its end tag, pairing with CTeIdeCompraGovHeaderCommand,
 * which opens the group and leaves it open.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeIdeCompraGovFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeIdeCompraGovFooterCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</gCompraGov>");
        }
    }
}
