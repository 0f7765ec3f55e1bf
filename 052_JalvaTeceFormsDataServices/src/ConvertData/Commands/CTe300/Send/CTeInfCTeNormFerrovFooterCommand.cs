/*
 * Writes the fluxo tag from field 2 of Data, then closes </ferrov>, ending the element that the
 * ferrov header command opened. The closing tag is appended in finally, so the element is closed
 * even when fluxo is missing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormFerrovFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Only position 2 is read, and positions 0 and 1 are ignored, so a record needs at least
        /// three fields.
        /// </summary>
        private static readonly int fluxo = 2;

        public CTeInfCTeNormFerrovFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] array = this.Data.Split(Separator);
            try
            {
                AddTag("fluxo", array[fluxo], sb, ConhecimentoFerrov, "<ferrov>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoFerrov, "<ferrov>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoFerrov, "<ferrov>", "", "Problema não identificado", ex.Message));
            }
            finally 
            {
                sb.Append("</ferrov>");
            }
        }
    }
}
