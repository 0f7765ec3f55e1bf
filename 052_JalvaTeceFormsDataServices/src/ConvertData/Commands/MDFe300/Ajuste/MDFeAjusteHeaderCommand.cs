/*
 * Appends the opening ajustar tag to the shared builder, which the chave and integrarStatusFinal
 * commands name as their parent element. No field of the data line is parsed.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Ajuste
{
    public class MDFeAjusteHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeAjusteHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<ajustar>");
        }
    }
}
