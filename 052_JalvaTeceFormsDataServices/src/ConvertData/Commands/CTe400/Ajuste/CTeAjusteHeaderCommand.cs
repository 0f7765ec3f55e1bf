/*
 * Opens the ajustar element without reading its input line. The chave and integrarStatusFinal
 * commands must append after it, and CTeAjusteFooterCommand must close it afterwards.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Ajuste
{
    public class CTeAjusteHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeAjusteHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<ajustar>");
        }
    }
}
