/*
 * Opens the multa element and fills it with valor and modalidade, taken from fields 1 and 2 of one
 * separated text line. The element stays open for the multa footer command to close. Failures are
 * logged with the line number, and the exception is not passed on.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFePixInfAgendMultaHeaderCommand
    /// </summary>
    public class NFePixInfAgendMultaHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. Index 0 is unused, so a complete line needs at least three
        /// fields.
        /// </summary>
        private static readonly int Valor = 1;
        private static readonly int Modalidade = 2;

        public NFePixInfAgendMultaHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Appended before the fields are read, so it is present even when the line is short.
            sb.Append(@"<multa>");
            string[] tags = Data.Split(Separator);
            try
            {
                // On a line with only two fields, valor is written, reading index 2 then throws,
                // and modalidade is skipped.
                AddTag("valor", tags[Valor], sb, PixInfAgendMulta, "<multa>");
                AddTag("modalidade", tags[Modalidade], sb, PixInfAgendMulta, "<multa>");
            }
            catch (System.IndexOutOfRangeException exc)
            {
                // Recorded under PixInfAgendMulta and not rethrown, so later lines are still
                // converted.
                Engine.CreateError(new TransformError(NumberLine,
                                                      PixInfAgendMulta,
                                                      "<multa>",
                                                      string.Empty,
                                                      "Falta Campos",
                                                      exc.Message));
            }
            catch (System.Exception gen)
            {
                // Handles any other exception, for example one from inside AddTag, under a
                // different message.
                Engine.CreateError(new TransformError(NumberLine,
                                                      PixInfAgendMulta,
                                                      "<multa>",
                                                      string.Empty,
                                                      "Problema não identificado",
                                                      gen.Message));
            }
        }
    }
}
