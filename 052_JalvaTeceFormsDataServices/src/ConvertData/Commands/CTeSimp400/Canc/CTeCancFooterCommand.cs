/*
 * Closes the cancCTe root element by appending its end tag, ignoring its record data. It is the
 * counterpart of the start tag written by CTeCancHeaderCommand.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Canc
{
    public class CTeCancFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeCancFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</cancCTe>");
        }
    }
}
