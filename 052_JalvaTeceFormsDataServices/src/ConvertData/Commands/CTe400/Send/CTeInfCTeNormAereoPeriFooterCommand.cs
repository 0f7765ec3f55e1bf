/*
 * Closes the peri element by appending its end tag; it reads nothing from its record and depends
 * on the peri header command having opened the element earlier.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAereoPeriFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormAereoPeriFooterCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</peri>");
        }
    }
}
