/*
 * Closes the aereo element by appending only its end tag; it reads no record fields, so it has to
 * run after the aereo header command has opened that element.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAereoFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormAereoFooterCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</aereo>");
        }
    }
}
