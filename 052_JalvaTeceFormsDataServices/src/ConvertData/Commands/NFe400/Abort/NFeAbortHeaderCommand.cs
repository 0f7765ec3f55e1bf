/*
 * Opens the abort element by appending its start tag to the shared builder, so it must run before
 * the chave and footer commands write.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Abort
{
    public  class NFeAbortHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeAbortHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<abort>");
        }
        
    }
}
