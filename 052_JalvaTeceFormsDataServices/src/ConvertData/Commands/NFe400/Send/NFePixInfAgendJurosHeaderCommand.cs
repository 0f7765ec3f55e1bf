/*
 * Opens the juros element and fills it with valor and modalidade, taken from fields 1 and 2 of one
 * separated text line. The element is left open for the juros footer command. A line that is too
 * short, or any other failure, is logged with the line number instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFePixInfAgendJurosHeaderCommand
    /// </summary>
    public class NFePixInfAgendJurosHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions in the split line. Index 0 is not read, so a complete line has three or
        /// more fields.
        /// </summary>
        private static readonly int Valor = 1;
        private static readonly int Modalidade = 2;

        public NFePixInfAgendJurosHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Appended before any validation, so it stays in the output even when reading the
            // fields fails.
            sb.Append(@"<juros>");
            string[] tags = Data.Split(Separator);
            try
            {
                // On a two-field line, valor is written and reading index 2 then throws, so
                // modalidade is not written.
                AddTag("valor", tags[Valor], sb, PixInfAgendJuros, "<juros>");
                AddTag("modalidade", tags[Modalidade], sb, PixInfAgendJuros, "<juros>");
            }
            catch (System.IndexOutOfRangeException exc)
            {
                // Logged under PixInfAgendJuros and not rethrown, so the conversion continues with
                // the next line.
                Engine.CreateError(new TransformError(NumberLine,
                                                      PixInfAgendJuros,
                                                      "<juros>",
                                                      string.Empty,
                                                      "Falta Campos",
                                                      exc.Message));
            }
            catch (System.Exception gen)
            {
                // Catches any other exception, for example one from inside AddTag, and logs it
                // under a different message.
                Engine.CreateError(new TransformError(NumberLine,
                                                      PixInfAgendJuros,
                                                      "<juros>",
                                                      string.Empty,
                                                      "Problema não identificado",
                                                      gen.Message));
            }
        }
    }
}
