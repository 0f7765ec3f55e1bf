/*
 * Writes the chave element inside the ajustar block. The line is split on Separator, and field 1
 * is passed to AddTag with "<ajustar>" as parent only when its length is exactly 44. Every failure
 * becomes a TransformError tagged with NumberLine and ConhecimentoAjusteChave instead of an
 * exception, so conversion of the following lines continues. Because the parent is ajustar, this
 * command's output belongs between CTeAjusteHeaderCommand and CTeAjusteFooterCommand.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Ajuste
{
    public class CTeAjusteChaveCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based position of the key in the split line.
        /// </summary>
        private static readonly int _chave = 1;

        public CTeAjusteChaveCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dataSplitted = Data.Split(Separator);

            try
            {
                // Only the length is checked, not the content, so any 44 characters pass; e.g. 43
                // digits are rejected as an invalid value.
                if (dataSplitted[_chave].Length == 44)
                {
                    AddTag("chave", dataSplitted[_chave], sb, ConhecimentoAjusteChave, "<ajustar>");
                }
                else
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAjusteChave, "<ajustar>",
                        "chave", "Campo com valor inválido"));
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // A line without a separator splits into one element, so reading index 1 lands
                // here with an empty field name.
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoAjusteChave,
                    "<ajustar>",
                    "",
                    "Faltou campos necessários",
                    ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoAjusteChave,
                    "<ajustar>",
                    "",
                    "Erro não identificado",
                    ex.Message));
            }
        }
    }
}
