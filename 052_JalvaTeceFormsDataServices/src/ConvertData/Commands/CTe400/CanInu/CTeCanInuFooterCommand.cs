/*
 * Closes the cteCancInut element opened in CTeCanInuCommand. It ignores its input and must follow
 * that command for the XML to be well formed.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.CanInu
{
    public class CTeCanInuFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeCanInuFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</cteCancInut>");
        }
    }
}
