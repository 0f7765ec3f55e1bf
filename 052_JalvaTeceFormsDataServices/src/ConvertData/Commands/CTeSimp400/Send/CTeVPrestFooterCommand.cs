/*
 * Closes the total element by appending its end tag to the StringBuilder, without reading Data.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeVPrestFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeVPrestFooterCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // This matches the opening tag that CTeVPrestHeaderCommand appends, so that command
            // must run first on the same builder.
            sb.Append("</total>");
        }
    }
}
