/*
 * Closes the RespTecContingencias element that CTeDadosAdicResponsavelTecnicoHeaderCommand opens,
 * without reading the record data. Any Contingencia elements written between the two commands end
 * up nested inside it.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicResponsavelTecnicoFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeDadosAdicResponsavelTecnicoFooterCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
           sb.Append("</RespTecContingencias>");
        }
        #endregion
    }
}
