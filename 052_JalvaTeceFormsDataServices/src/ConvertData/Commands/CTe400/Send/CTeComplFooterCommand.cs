/*
 * Closes the <compl> element with a fixed tag and never reads Data. It pairs with
 * CTeComplHeaderCommand, which leaves that element open.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeComplFooterCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append("</compl>");
        }
        #endregion
    }
}
