/*
 * Closes the ajustar element by appending its end tag. Its record data is never read. It should
 * follow the ajustar header and its child-tag commands in the run order.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Ajuste
{
    public class CTeAjusteFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeAjusteFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ajustar>");
        }
    }
}
