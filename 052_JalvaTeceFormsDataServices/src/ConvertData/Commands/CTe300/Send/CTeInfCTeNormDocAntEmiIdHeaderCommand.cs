/*
 * Appends only <idDocAnt>, which CTeInfCTeNormDocAntEmiIdFooterCommand later closes; the data is
 * not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormDocAntEmiIdHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormDocAntEmiIdHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<idDocAnt>");
        }
    }
}
