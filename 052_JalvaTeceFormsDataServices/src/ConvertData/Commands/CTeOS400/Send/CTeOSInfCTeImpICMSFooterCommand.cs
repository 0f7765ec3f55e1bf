/*
 * Closes the <ICMS> element opened by the imp header, ignoring its Data. It must run after the
 * ICMS variant element has been closed and before the imp footer closes <imp>.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.Text;

    public class CTeOSInfCTeImpICMSFooterCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpICMSFooterCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ICMS>");
        }
    }
}
