/*
 * Opens <trafMut> and writes the required respFat, ferrEmi and vFrete tags, with an optional
 * chCTeFerroOrigem, from columns 1 to 4 of the whole Data string. The element stays open until
 * CTeInfCTeNormFerrovTrafMutFooterCommand appends </trafMut>. Errors are reported to
 * Engine.CreateError under ConhecimentoFerrovTrafMut, and tags written before a failure stay in
 * the builder.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class
        CTeInfCTeNormFerrovTrafMutHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int respFat = 1;
        private static readonly int ferrEmi = 2;
        private static readonly int vFrete = 3;
        private static readonly int chCTeFerroOrigem = 4;

        public CTeInfCTeNormFerrovTrafMutHeaderCommand(string data) : base(data)
        {
        }

        /// <summary>
        ///     Transform Operation
        /// </summary>
        /// <param name="sb">String Builder</param>
        public void Execute(StringBuilder sb)
        {
            sb.Append("<trafMut>");
            var readLine = Data.Split(Separator);
            try
            {
                AddTag("respFat", readLine[respFat], sb, ConhecimentoFerrovTrafMut, "<trafMut>");
                AddTag("ferrEmi", readLine[ferrEmi], sb, ConhecimentoFerrovTrafMut, "<trafMut>");
                AddTag("vFrete", readLine[vFrete], sb, ConhecimentoFerrovTrafMut, "<trafMut>");
                // The optional tag's column must still exist. A record of four fields (indexes 0
                // to 3) writes the three required tags, then fails here with
                // IndexOutOfRangeException, reported as 'Falta Campos'.
                AddOptionalTag("chCTeFerroOrigem", readLine[chCTeFerroOrigem], sb);
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoFerrovTrafMut, "<trafMut>", "",
                    "Falta Campos", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoFerrovTrafMut, "<trafMut>", "",
                    "Problema não identificado", exception.Message));
            }
        }
    }
}
