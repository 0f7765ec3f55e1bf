/*
 * Closes the <compl> element that CTeComplHeaderCommand opens; the record text in Data is never
 * read.
 */
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplFooterCommand(string data)
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            // This append happens whatever the record holds, so each header instance needs one
            // footer instance to keep the tags balanced.
            sb.Append("</compl>");
        }

        #endregion ITransformToXmlCommand Members
    }
}
