/*
 * Opens the tax section by appending <imp> and then <ICMS>, so the ICMS group command that follows
 * writes inside both. CTeImpICMSFooterCommand and CTeImpFooterCommand close them in reverse order.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeImpHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpHeaderCommand(string data) 
            : base(data)
        { }



        public void Execute(StringBuilder sb)
        {
            sb.Append("<imp>"); sb.Append("<ICMS>");
        }
    }
}
