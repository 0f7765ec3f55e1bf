/*
 * Writes one fat element holding nFat, vOrig, vDesc and vLiq from indexes 1 to 4 of the line. The
 * open and close tags sit outside the try, so the element is balanced whatever fails in between.
 * Errors go to Engine.CreateError under the CobrFat code.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Classe responsável por gerenciar o comando do grupo fat do CTe
    /// </summary>
    public class CTeInfCTeNormCobrFatCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeInfCTeNormCobrFatCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Second element of the split line.
        /// </summary>
        private static readonly int nFat = 1;
        /// <summary>
        /// Third element of the split line.
        /// </summary>
        private static readonly int vOrig = 2;
        /// <summary>
        /// Fourth element of the split line.
        /// </summary>
        private static readonly int vDesc = 3;
        /// <summary>
        /// Fifth element, so a complete line has at least five fields.
        /// </summary>
        private static readonly int vLiq = 4;

        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
			// Appended before the split, so it is present even when the fields fail.
			sb.Append("<fat>");
			// Split keeps empty entries, so a blank discount field still sits at index 3.
			string[] values = Data.Split(AbstractTransformToXml.Separator);

			try
			{
				// Fields are passed as array and index, and written in this tag order.
				AddOptionalTag("nFat", values, nFat, sb);                
                AddOptionalTag("vOrig", values, vOrig, sb);
				AddOptionalTag("vDesc", values, vDesc, sb);
                AddOptionalTag("vLiq", values, vLiq, sb);
			}
			catch (IndexOutOfRangeException ex)
			{
				// A missing field is recorded as "Falta Campos" with the CobrFat code.
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrFat, "<fat>", string.Empty, "Falta Campos", ex.Message));
			}
			catch (Exception ex)
			{
				// Other failures are recorded generically and not rethrown.
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrFat, "<fat>", string.Empty, "Problema não identificado", ex.Message));
			}
			// Always reached, because neither catch rethrows, so "<fat>" is closed.
			sb.Append("</fat>");
		}
    }
}
