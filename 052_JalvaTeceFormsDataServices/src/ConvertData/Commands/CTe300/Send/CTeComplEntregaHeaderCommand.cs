/*
 * Opens the <Entrega> element that CTeComplEntregaFooterCommand closes; the record text in Data is
 * never read.
 */
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplEntregaHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplEntregaHeaderCommand(string data)
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            // This append happens whatever the record holds, and the element stays open until the
            // matching footer command runs.
            sb.Append("<Entrega>");
        }

        #endregion ITransformToXmlCommand Members
    }
}
