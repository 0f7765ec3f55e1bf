/*
 * Appends only the closing </infCte> tag to the builder; the data passed to the constructor is not
 * read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class InfCteFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public InfCteFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infCte>");
        }
    }
}
