/*
 * Closes the pgtoVinc element that CTePgtoVincHeaderCommand opens. The data passed to the
 * constructor is stored by the base class and is not read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTePgtoVincFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTePgtoVincFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // This must run after the commands that write content inside pgtoVinc.
            sb.Append("</pgtoVinc>");
        }
    }
}
