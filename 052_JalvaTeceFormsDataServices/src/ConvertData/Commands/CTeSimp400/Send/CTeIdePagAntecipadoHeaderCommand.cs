/*
 * Opens the gPagAntecipado element in the shared builder and leaves it open. The constructor's
 * data is never read, so any line content is ignored.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeIdePagAntecipadoHeaderCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeIdePagAntecipadoHeaderCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            sb.Append("<gPagAntecipado>");
        }
    }
}
