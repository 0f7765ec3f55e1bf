/*
 * Appends only the opening agropecuario tag to the caller's StringBuilder and writes no closing
 * tag; the data given to the constructor is not read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeAgropecuarioHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeAgropecuarioHeaderCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<agropecuario>");
        }
    }
}
