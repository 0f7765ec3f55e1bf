/*
 * Writes only the closing vPrest tag and ignores its data line, so it has to run after the vPrest
 * header and any child elements.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeVPrestFooterCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeVPrestFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</vPrest>");
        }
    }
}
