/*
 * Opens the RespTecContingencias element with no attributes or content, and does not read the
 * record data passed in. CTeDadosAdicResponsavelTecnicoFooterCommand writes the matching close
 * tag, so both must run for well-formed output.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicResponsavelTecnicoHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeDadosAdicResponsavelTecnicoHeaderCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
           sb.Append("<RespTecContingencias>");
        }
        #endregion
    }
}
