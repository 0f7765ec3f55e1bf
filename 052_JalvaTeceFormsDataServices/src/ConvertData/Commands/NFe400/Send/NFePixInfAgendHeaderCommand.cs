/*
 * Writes only the opening agendamento tag that wraps the Pix scheduling elements. The data line is
 * ignored, and the matching footer command closes the tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFePixInfAgendHeaderCommand
    /// </summary>
    public class NFePixInfAgendHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixInfAgendHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Nested elements such as calendario, desconto1, desconto2, juros and multa are
            // written by other commands between this tag and its footer.
            sb.Append(@"<agendamento>");
        }

    }
}
