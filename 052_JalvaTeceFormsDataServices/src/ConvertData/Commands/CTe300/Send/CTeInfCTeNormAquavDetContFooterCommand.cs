/*
 * Writes only the closing </detCont> tag and does not use its Data. It closes the element that the
 * detCont header command opened, after any nested document elements.
 */
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAquavDetContFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormAquavDetContFooterCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</detCont>");
        }
    }
}
