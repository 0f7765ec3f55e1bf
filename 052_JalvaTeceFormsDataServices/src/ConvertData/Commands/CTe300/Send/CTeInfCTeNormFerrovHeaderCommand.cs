/*
 * Opens <ferrov> and writes its tpTraf tag from field 1 of Data, leaving the element open. The
 * ferrov footer command later writes fluxo and the closing tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormFerrovHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int tpTraf = 1;

        public CTeInfCTeNormFerrovHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<ferrov>");
            string[] array = this.Data.Split(Separator);
            try
            {
                AddTag("tpTraf", array[tpTraf], sb, ConhecimentoFerrov, "<ferrov>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A record with only index 0 ends up here, with <ferrov> opened but empty and
                // still unclosed.
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoFerrov, "<ferrov>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoFerrov, "<ferrov>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
