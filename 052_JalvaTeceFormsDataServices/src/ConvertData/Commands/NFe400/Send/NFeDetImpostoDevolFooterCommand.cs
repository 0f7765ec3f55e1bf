/*
 * Appends a literal </impostoDevol> to the shared StringBuilder and does not read Data.
 * NFeDetImpostoDevolHeaderCommand opens that element without closing it, so this command has to
 * follow it for the output to nest.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoDevolFooterCommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        public NFeDetImpostoDevolFooterCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append(@"</impostoDevol>");
        }
    }
}
