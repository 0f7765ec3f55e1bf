/*
 * Closes the <consulta> element with a fixed tag and ignores Data. It pairs with
 * CTeSitHeaderCommand, which opens that element.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Sit
{
    public class CTeSitFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeSitFooterCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append( "</consulta>");
        }
        #endregion
    }
}
