/*
 * Writes only the closing </infCte> tag to the shared builder, ending the element that other
 * commands open and fill. The constructor data goes to the base class and is not read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class InfCteFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public InfCteFooterCommand(string data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infCte>");
        }

        #endregion
    }
}
