/*
 * Appends a literal <dadosAdic> to the shared StringBuilder and ignores Data. The element stays
 * open until NFeDadosAdicFooterCommand appends </dadosAdic>, so the commands writing its children
 * must run between the two.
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
    public class NFeDadosAdicHeaderCommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        public NFeDadosAdicHeaderCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append(@"<dadosAdic>");
        }
    }
}
