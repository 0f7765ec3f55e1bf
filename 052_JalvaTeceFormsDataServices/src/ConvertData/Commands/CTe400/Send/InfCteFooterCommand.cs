/*
 * Appends only the </infCte> closing tag. Data goes to the base constructor but is never read, so
 * the record's content has no effect.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class InfCteFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public InfCteFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infCte>");
        }
    }
}
