/*
 * Closes the <Entrega> element that CTeComplEntregaHeaderCommand opens; the record text in Data is
 * never read.
 */
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplEntregaFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplEntregaFooterCommand(string data)
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            // This append happens whatever the record holds, so each header instance needs one
            // footer instance to keep the tags balanced.
            sb.Append("</Entrega>");
        }

        #endregion ITransformToXmlCommand Members
    }
}
