/*
 * Appends the closing </compl> tag and ignores its record data; it must follow the compl header
 * command, which opens the element and leaves it open.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeComplFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {        
        public CTeOSInfCTeComplFooterCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</compl>");
        }
    }
}
