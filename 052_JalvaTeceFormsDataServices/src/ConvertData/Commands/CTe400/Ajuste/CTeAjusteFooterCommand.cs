/*
 * Closes the ajustar element that CTeAjusteHeaderCommand opens. It ignores its input line, so for
 * well-formed XML it must run after the header and all ajustar field commands.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Ajuste
{
    public class CTeAjusteFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeAjusteFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ajustar>");
        }
    }
}
