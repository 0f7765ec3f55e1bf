/*
 * Closes the <vPrest> element left open by CTeVPrestHeaderCommand. Its record text is never read,
 * so it must follow the header and any <Comp> elements for the output to be well-formed.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    /// <summary>
    //     Informações do Valor da Prestação de Serviços de Transporte
    /// </summary>
    public class CTeVPrestFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeVPrestFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</vPrest>");
        }
    }
}
