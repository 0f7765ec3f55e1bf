/*
 * Appends only the closing infDoc tag, pairing with the infDoc header command that opened the
 * element.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAquavDetContInfDocFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormAquavDetContInfDocFooterCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infDoc>");
        }
    }
}
