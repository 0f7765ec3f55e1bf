/*
 * Closes the vPrest element opened by the vPrest header command by appending its end tag. The data
 * line given to the constructor is not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeVPrestFooterCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeVPrestFooterCommand(String data) : base(data)
        {

        }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</vPrest>");
        }
    }
}
