/*
 * Opens the ajustar element by appending its start tag, ignoring its record data. The chave and
 * integrarStatusFinal commands then write their tags inside it, and the footer closes it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Ajuste
{
    public class CTeAjusteHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeAjusteHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<ajustar>");
        }
    }
}
