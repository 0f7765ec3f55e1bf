/*
 * Writes only the closing inutCTe tag and ignores its data line, so it has to run after the header
 * command that opened the element for the output to nest.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Inut
{
    public class CTeInutFooterCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInutFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</inutCTe>");
        }
    }
}
