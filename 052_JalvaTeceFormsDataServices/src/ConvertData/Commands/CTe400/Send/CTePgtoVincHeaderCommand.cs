/*
 * Opens the pgtoVinc element that CTePgtoVincFooterCommand closes. The constructor's data is not
 * read here.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTePgtoVincHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTePgtoVincHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // Only the opening tag is written; other commands must append the content before the
            // footer is called.
            sb.Append("<pgtoVinc>");
        }
    }
}
