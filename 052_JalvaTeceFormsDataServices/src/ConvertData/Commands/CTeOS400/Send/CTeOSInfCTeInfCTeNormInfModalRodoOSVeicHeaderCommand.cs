/*
 * Opens the veic element and writes placa from column 1 and an optional RENAVAM from column 2 of
 * the data line. No end tag is written here. The veic footer command writes UF and closes the
 * element, so it has to run after this one on the same builder.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfModalRodoOSVeicHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfModalRodoOSVeicHeaderCommand(String data) : base(data)
        {

        }

        private static readonly int placa = 1;
        private static readonly int RENAVAM = 2;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);
            try
            {
                sb.Append("<veic>");
                AddTag("placa", columns[placa], sb, ConhecimentoRodoOSVeic, "<veic>");
                AddOptionalTag("RENAVAM", columns[RENAVAM], sb);

            }
            catch (IndexOutOfRangeException e)
            {
                // On a short line the opening tag and any tag already written stay in the builder.
                // With a single field, <veic> is appended before columns[1] throws, and the
                // element is left open.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<veic>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<veic>", "", "Problema não identificado", e.Message));
            }

        }
    }
}
