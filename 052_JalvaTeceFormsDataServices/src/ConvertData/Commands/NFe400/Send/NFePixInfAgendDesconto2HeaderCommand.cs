/*
 * Opens the desconto2 element and fills it with valor and modalidade, taken from fields 1 and 2 of
 * one separated text line. Unlike the first discount, no data field is read. The element stays
 * open for the footer command, and any failure is logged with the line number.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFePixInfAgendDesconto2HeaderCommand
    /// </summary>
    public class NFePixInfAgendDesconto2HeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 0 is skipped, so a complete line has at least three fields.
        /// </summary>
        private static readonly int Valor = 1;
        private static readonly int Modalidade = 2;

        public NFePixInfAgendDesconto2HeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Written before the try block, so it appears in the output even if the fields below
            // cannot be read.
            sb.Append(@"<desconto2>");
            string[] tags = Data.Split(Separator);
            try
            {
                // With only two fields, valor is written and reading index 2 then throws, so
                // modalidade is left out.
                AddTag("valor", tags[Valor], sb, PixInfAgendSegundoDesc, "<desconto2>");
                AddTag("modalidade", tags[Modalidade], sb, PixInfAgendSegundoDesc, "<desconto2>");
            }
            catch (System.IndexOutOfRangeException exc)
            {
                // Recorded under PixInfAgendSegundoDesc and not rethrown. The caller's string
                // builder keeps whatever was appended before the failure.
                Engine.CreateError(new TransformError(NumberLine,
                                                      PixInfAgendSegundoDesc,
                                                      "<desconto2>",
                                                      string.Empty,
                                                      "Falta Campos",
                                                      exc.Message));
            }
            catch (System.Exception gen)
            {
                // Catches failures other than a short line, for example ones raised inside AddTag.
                Engine.CreateError(new TransformError(NumberLine,
                                                      PixInfAgendSegundoDesc,
                                                      "<desconto2>",
                                                      string.Empty,
                                                      "Problema não identificado",
                                                      gen.Message));
            }
        }
    }
}
