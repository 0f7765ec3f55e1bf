/*
 * Finishes the veic element that the veic header command left open: it writes UF from column 3 and
 * then the end tag. Columns 1 and 2 of this line are not read here.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfModalRodoOSVeicFooterCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfModalRodoOSVeicFooterCommand(String data) : base(data)
        {

        }

        /// <summary>
        /// UF sits at index 3, so the line needs at least four separator-split fields to avoid the
        /// "Falta Campos" path.
        /// </summary>
        private static readonly int UF = 3;

        public void Execute(StringBuilder sb)
        {

            var columns = Data.Split(Separator);
            try
            {
                AddTag("UF", columns[UF], sb, ConhecimentoRodoOSVeic, "<veic>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<veic>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<veic>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Closing in finally keeps the veic element balanced even when column 3 is absent
                // and an error is recorded instead.
                sb.Append("</veic>");
            }
        }
    }
}
