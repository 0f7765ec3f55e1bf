/*
 * Appends </infNF> and reads nothing from its line, closing the element that the infNF header
 * command opens and leaves open after writing its fields.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfDocInfNFFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infNF>");
        }
    }
}
