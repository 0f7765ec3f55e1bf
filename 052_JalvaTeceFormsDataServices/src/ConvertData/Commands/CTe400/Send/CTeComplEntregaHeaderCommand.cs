/*
 * Opens the <Entrega> element with a fixed tag and ignores Data. CTeComplEntregaFooterCommand must
 * run later to close it.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplEntregaHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeComplEntregaHeaderCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append("<Entrega>");
        }
        #endregion
    }
}
