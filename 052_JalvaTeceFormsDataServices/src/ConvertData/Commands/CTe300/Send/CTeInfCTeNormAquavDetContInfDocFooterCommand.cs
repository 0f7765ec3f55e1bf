/*
 * Appends only the closing </infDoc> tag and does not use its Data. Whatever opened that element
 * has to run before it.
 */
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAquavDetContInfDocFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormAquavDetContInfDocFooterCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infDoc>");
        }
    }
}
