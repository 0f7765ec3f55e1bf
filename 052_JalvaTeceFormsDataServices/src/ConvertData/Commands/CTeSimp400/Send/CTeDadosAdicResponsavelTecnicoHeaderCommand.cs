/*
 * Opens the RespTecContingencias element that the Contingencia command writes into and the footer
 * command closes; the record data is not read, and the three must run in that order.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDadosAdicResponsavelTecnicoHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeDadosAdicResponsavelTecnicoHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<RespTecContingencias>");
        }
    }
}
