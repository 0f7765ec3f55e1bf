/*
 * Closes the <inutCTe> root element opened by CTeInutHeaderCommand. The record text passed to the
 * constructor is never read. For the output to be well-formed, this must run after the <infInut>
 * content.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Inut
{
    public class CTeInutFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInutFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</inutCTe>");
        }
    }
}
