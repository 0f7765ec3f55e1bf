/*
 * Closes the <imp> element opened by CTeImpHeaderCommand by appending a fixed tag. It must run
 * after CTeImpICMSFooterCommand writes </ICMS> to keep the nesting intact.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeImpFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpFooterCommand(string data) 
            : base(data)
        { }



        public void Execute(StringBuilder sb)
        {
            sb.Append("</imp>");
        }
    }
}
