/*
 * Writes the opening calendario element of a Pix scheduling block and fills it from one separated
 * text line: field 1 becomes diasvalidade and field 2 becomes datavencimento. Field 0 is never
 * read. The element is left open, so a later command has to write the closing tag. A short line or
 * any other failure is logged through Engine.CreateError instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFePixInfAgendCalendarioHeaderCommand
    /// </summary>
    public class NFePixInfAgendCalendarioHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position of the field inside the split line, not a value.
        /// </summary>
        private static readonly int DiasValidade = 1;
        private static readonly int DataVencimento = 2;

        public NFePixInfAgendCalendarioHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Appended before the try block, so the opening tag is written even when the fields
            // below fail.
            sb.Append(@"<calendario>");
            string[] tags = Data.Split(Separator);
            try
            {
                // If the line has only two fields, diasvalidade is written first and then reading
                // index 2 throws. That leaves a calendario element with only one child in the
                // output.
                AddTag("diasvalidade", tags[DiasValidade], sb, PixInfAgendCalendario, "<calendario>");
                AddTag("datavencimento", tags[DataVencimento], sb, PixInfAgendCalendario, "<calendario>");
            }
            catch (System.IndexOutOfRangeException exc)
            {
                // The error records the source line number and this group, and is not rethrown, so
                // the conversion keeps going after a short line.
                Engine.CreateError(new TransformError(NumberLine,
                                                      PixInfAgendCalendario,
                                                      "<calendario>",
                                                      string.Empty,
                                                      "Falta Campos",
                                                      exc.Message));
            }
            catch (System.Exception gen)
            {
                // Catches everything else, including anything thrown inside AddTag, and logs it
                // under a different message.
                Engine.CreateError(new TransformError(NumberLine,
                                                      PixInfAgendCalendario,
                                                      "<calendario>",
                                                      string.Empty,
                                                      "Problema não identificado",
                                                      gen.Message));
            }
        }
    }
}
