/*
 * Appends only <infCTeNorm>, later closed by CTeInfCTeNormFooterCommand; the input data is never
 * read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormHeaderCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("<infCTeNorm>");
        }
    }
}
