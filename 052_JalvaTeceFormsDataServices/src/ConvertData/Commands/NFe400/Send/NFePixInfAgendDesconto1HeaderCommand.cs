/*
 * Opens the desconto1 element of a Pix scheduling block and fills it from three fields of one
 * separated text line: data, valor and modalidade at indices 1 to 3. The element is left open for
 * the matching footer command to close. Missing fields and other failures are logged with the line
 * number instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFePixInfAgendDesconto1HeaderCommand
    /// </summary>
    public class NFePixInfAgendDesconto1HeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Indices into the split line. Index 0 is never read, so a complete line needs at least
        /// four fields.
        /// </summary>
        private static readonly int DataDesc = 1;
        private static readonly int Valor = 2;
        private static readonly int Modalidade = 3;

        public NFePixInfAgendDesconto1HeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // The opening tag is written before any field is checked, so it stays in the output
            // even when the line is short.
            sb.Append(@"<desconto1>");
            string[] tags = Data.Split(Separator);
            try
            {
                // Tags are written in this order. With a three-field line, data and valor are
                // written and reading index 3 then throws, so modalidade is missing from the
                // output.
                AddTag("data", tags[DataDesc], sb, PixInfAgendPrimeiroDesc, "<desconto1>");
                AddTag("valor", tags[Valor], sb, PixInfAgendPrimeiroDesc, "<desconto1>");
                AddTag("modalidade", tags[Modalidade], sb, PixInfAgendPrimeiroDesc, "<desconto1>");
            }
            catch (System.IndexOutOfRangeException exc)
            {
                // Logged under the PixInfAgendPrimeiroDesc group and not rethrown, so processing
                // of later lines continues.
                Engine.CreateError(new TransformError(NumberLine,
                                                      PixInfAgendPrimeiroDesc,
                                                      "<desconto1>",
                                                      string.Empty,
                                                      "Falta Campos",
                                                      exc.Message));
            }
            catch (System.Exception gen)
            {
                // Any other exception, such as one raised inside AddTag, is logged here under a
                // different message.
                Engine.CreateError(new TransformError(NumberLine,
                                                      PixInfAgendPrimeiroDesc,
                                                      "<desconto1>",
                                                      string.Empty,
                                                      "Problema não identificado",
                                                      gen.Message));
            }
        }
    }
}
