/*
 * Opens <trafMut> and writes the required respFat, ferrEmi and vFrete tags plus the optional
 * chCTeFerroOrigem tag, from fields 1 to 4 of Data. The element is not closed here, even after an
 * error, because the closing tag comes from the trafMut footer command.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormFerrovTrafMutHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int respFat = 1;
        private static readonly int ferrEmi = 2;
        private static readonly int vFrete = 3;
        private static readonly int chCTeFerroOrigem = 4;

        public CTeInfCTeNormFerrovTrafMutHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<trafMut>");
            string[] array = this.Data.Split(Separator);
            try
            {
                // Required tags run first and chCTeFerroOrigem is read last. Example: a four-field
                // record (indexes 0 to 3) writes all three required tags, then logs 'Falta Campos'
                // when array[4] is read, even though that field is optional.
                AddTag("respFat", array[respFat], sb, ConhecimentoFerrovTrafMut, "<trafMut>");
                AddTag("ferrEmi", array[ferrEmi], sb, ConhecimentoFerrovTrafMut, "<trafMut>");
                AddTag("vFrete", array[vFrete], sb, ConhecimentoFerrovTrafMut, "<trafMut>");
                AddOptionalTag("chCTeFerroOrigem", array[chCTeFerroOrigem], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoFerrovTrafMut, "<trafMut>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoFerrovTrafMut, "<trafMut>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
