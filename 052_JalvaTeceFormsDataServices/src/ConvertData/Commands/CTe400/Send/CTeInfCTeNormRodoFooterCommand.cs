/*
 * Closes the rodo element that CTeInfCTeNormRodoHeaderCommand opens and leaves unclosed. The data
 * passed in is kept by the base class and is not used here.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormRodoFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormRodoFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // This must run after every command that writes inside rodo, or their content ends up
            // outside it.
            sb.Append("</rodo>");
        }
    }
}
