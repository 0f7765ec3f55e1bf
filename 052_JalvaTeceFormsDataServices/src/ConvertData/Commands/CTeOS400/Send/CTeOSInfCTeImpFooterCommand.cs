/*
 * Closes the <imp> element and ignores the Data passed to its constructor, so it only has to run
 * after every element nested inside <imp> has been closed.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.Text;

    public class CTeOSInfCTeImpFooterCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpFooterCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</imp>");
        }
    }
}
