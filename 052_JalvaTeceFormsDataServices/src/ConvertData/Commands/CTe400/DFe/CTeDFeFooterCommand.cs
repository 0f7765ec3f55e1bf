/*
 * Closes the distDFeInt root element. The data line passed in is never read, so the result holds
 * together only if the opening tag was written earlier to the same builder.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.DFe
{
    public class CTeDFeFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeDFeFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append(@"</distDFeInt>");
        }
    }
}
