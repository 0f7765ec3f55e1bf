/*
 * Appends </ICMS>, closing the element that CTeImpHeaderCommand opened right after <imp>. It has
 * to run before CTeImpFooterCommand appends </imp>.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeImpICMSFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpICMSFooterCommand(string data) 
            : base(data)
        { }


        public void Execute(StringBuilder sb)
        {
            sb.Append("</ICMS>");
        }
    }
}
