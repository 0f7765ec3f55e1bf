/*
 * Writes one dup element holding nDup, dVenc and vDup from indexes 1 to 3 of the line. The
 * surrounding cobr group is opened and closed by the cobr header and footer commands. The dup tags
 * are written outside the try, so the element is always closed, even when a field fails.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Classe responsável por gerenciar o grupo normal cobr dup
    /// </summary>
    public class CTeInfCTeNormCobrDupCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeInfCTeNormCobrDupCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Second element of the split line.
        /// </summary>
        private static readonly int nDup = 1;
        /// <summary>
        /// Third element of the split line.
        /// </summary>
        private static readonly int dVenc = 2;
        /// <summary>
        /// Fourth element of the split line.
        /// </summary>
        private static readonly int vDup = 3;

        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            // Written before splitting, so the element exists in the output even when the line
            // fails.
            sb.Append("<dup>");
            // Split keeps empty entries, so blank fields keep their positions.
            string[] values = Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // AddOptionalTag is given the array and index rather than the value, and fields
                // are handled in tag order.
                AddOptionalTag("nDup", values, nDup, sb);
                AddOptionalTag("dVenc", values, dVenc, sb);
                AddOptionalTag("vDup", values, vDup, sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                // Reported as "Falta Campos" with the CobrDup code and "<dup>" as context.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrDup, "<dup>", string.Empty, "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                // Other failures are logged generically.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrDup, "<dup>", string.Empty, "Problema não identificado", ex.Message));
            }
            // Reached after either catch, because neither catch rethrows, so "<dup>" is always
            // closed.
            sb.Append("</dup>");
        }
    }
}
