/*
 * Appends the opening <infDoc> tag to the shared builder and nothing more. No field from Data is
 * read, and the element is left open for later commands to fill and close.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAquavDetContInfDocHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormAquavDetContInfDocHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                // The tag is written unconditionally and never closed here, so the output stays
                // unbalanced until some other command appends </infDoc>.
                sb.Append("<infDoc>");
            }
        }
    }
}
