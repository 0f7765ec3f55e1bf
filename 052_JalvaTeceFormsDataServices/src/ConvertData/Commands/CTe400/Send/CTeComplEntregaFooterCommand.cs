/*
 * Closes the <Entrega> element with a fixed tag and never reads Data. The element's content comes
 * from the commands run after CTeComplEntregaHeaderCommand.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplEntregaFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeComplEntregaFooterCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append("</Entrega>");
        }
        #endregion
    }
}
