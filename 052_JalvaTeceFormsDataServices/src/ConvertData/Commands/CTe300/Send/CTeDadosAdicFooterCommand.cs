/*
 * Closes the dadosAdic element. It must run after the dadosAdic child commands, because nothing
 * checks what the buffer already holds.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeDadosAdicFooterCommand(string data) : base(data)
        {
        }

 
        public void Execute(StringBuilder sb)
        {
            sb.Append("</dadosAdic>");
        }
    }
}
