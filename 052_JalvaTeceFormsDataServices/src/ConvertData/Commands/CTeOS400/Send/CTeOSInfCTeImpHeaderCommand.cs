/*
 * Opens <imp> and, directly inside it, <ICMS>, ignoring its Data. For the output to nest
 * correctly, the ICMS footer and then the imp footer must run later, closing the two elements in
 * reverse order.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.Text;

    public class CTeOSInfCTeImpHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpHeaderCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<imp>");
            sb.Append("<ICMS>");
        }
    }
}
