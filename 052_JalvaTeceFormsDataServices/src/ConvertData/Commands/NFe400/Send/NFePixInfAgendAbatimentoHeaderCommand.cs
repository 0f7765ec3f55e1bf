/*
 * Opens an abatimento element and writes its valor and modalidade tags from columns 1 and 2 of one
 * separated data line. The element is left open for NFePixInfAgendAbatimentoFooterCommand.
 * Exceptions are logged through the engine rather than thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFePixInfAgendAbatimentoHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixInfAgendAbatimentoHeaderCommand(string data) : base(data)
        {

        }

        private static readonly int Valor = 1;
        private static readonly int Modalidade = 2;

        public void Execute(StringBuilder sb)
        {
            // Appended before parsing, so the opening tag is present even when the line is short,
            // and the footer's closing tag still matches.
            sb.Append("<abatimento>");
            var columns = Data.Split(Separator);
            try
            {
                // Both tags are required and indexed directly. With only two columns, the index 2
                // for modalidade throws after valor has already been written.
                AddTag("valor", columns[Valor], sb, PixInfAgendAbatimento, "<abatimento>");
                AddTag("modalidade", columns[Modalidade], sb, PixInfAgendAbatimento, "<abatimento>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    PixInfAgendAbatimento,
                    "<abatimento>",
                    "",
                    "Falta Campos",
                    e.Message
                ));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    PixInfAgendAbatimento,
                    "<abatimento>",
                    "",
                    "Problema não identificado",
                    e.Message
                ));
            }
        }
    }
}
