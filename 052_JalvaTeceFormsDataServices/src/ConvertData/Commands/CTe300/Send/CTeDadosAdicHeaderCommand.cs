/*
 * Opens the dadosAdic element. It must run before the commands that fill it, since it appends
 * blindly to the buffer.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeDadosAdicHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<dadosAdic>");
        }
    }
}
