/*
 * Opens <ferrov> and writes the required tpTraf tag from column 1 of Data. The element is left
 * open for CTeInfCTeNormFerrovFooterCommand to close after any child elements. A missing column is
 * reported as 'Falta Campos' and any other exception as 'Problema não identificado', both under
 * ConhecimentoFerrov.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormFerrovHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int tpTraf = 1;

        public CTeInfCTeNormFerrovHeaderCommand(string data) : base(data)
        {
        }

        /// <summary>
        ///     Transform Operation
        /// </summary>
        /// <param name="sb">String Builder</param>
        public void Execute(StringBuilder sb)
        {
            // This is appended outside the try and not closed here, so even after a failure the
            // output stays balanced only if the footer command runs.
            sb.Append("<ferrov>");
            var readLine = Data.Split(Separator);
            try
            {
                AddTag("tpTraf", readLine[tpTraf], sb, ConhecimentoFerrov, "<ferrov>");
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoFerrov, "<ferrov>", "",
                    "Falta Campos", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoFerrov, "<ferrov>", "",
                    "Problema não identificado", exception.Message));
            }
        }
    }
}
