/*
 * Appends only <docAnt>, which CTeInfCTeNormDocAntFooterCommand later closes; the input data is
 * not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormDocAntHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormDocAntHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<docAnt>");
        }
    }
}
