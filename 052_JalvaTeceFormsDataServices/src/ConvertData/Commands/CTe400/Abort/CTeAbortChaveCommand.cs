/*
 * Writes the chave element of an abort record. The raw line is split on the inherited Separator,
 * and field 1 is written through AddTag under the "<abort>" parent only when it is exactly 44
 * characters long. A wrong length, a missing field or any other exception does not propagate. Each
 * is reported through Engine.CreateError with NumberLine and the ConhecimentoAbortChave record
 * code, and nothing is appended for that line.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Abort
{
    public class CTeAbortChaveCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based index into the split line; field 0 is not read by this command.
        /// </summary>
        private static readonly int _chave = 1;

        public CTeAbortChaveCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dataSplitted = Data.Split(Separator);

            try
            {
                // No trimming or padding is done, so a 43- or 45-character key is reported as an
                // invalid value rather than repaired.
                if (dataSplitted[_chave].Length == 44)
                {
                    AddTag("chave", dataSplitted[_chave], sb, ConhecimentoAbortChave, "<abort>");
                }
                else
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAbortChave, "<abort>",
                        "chave", "Campo com valor inválido"));
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Reached when the line has no separator, so the split yields a single element and
                // index 1 does not exist. The field name is left empty because no field could be
                // read.
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoAbortChave,
                    "<abort>",
                    "",
                    "Faltou campos necessários",
                    ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoAbortChave,
                    "<abort>",
                    "",
                    "Erro não identificado",
                    ex.Message));
            }
        }
    }
}
