/*
 * Appends the opening <dadosAdic> tag and ignores its record data; the matching footer command
 * must run later to close it, after B2B and the other additional fields.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        public CTeOSDadosAdicHeaderCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {            
            sb.Append("<dadosAdic>");
        }
}
}
