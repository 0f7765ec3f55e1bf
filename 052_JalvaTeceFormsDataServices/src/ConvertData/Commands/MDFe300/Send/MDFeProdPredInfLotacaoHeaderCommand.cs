/*
 * Appends the opening <infLotacao> tag and nothing else; the command data is not read and the
 * element is not closed here.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeProdPredInfLotacaoHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeProdPredInfLotacaoHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<infLotacao>");
        }
    }
}
