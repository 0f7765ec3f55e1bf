/*
 * Writes the contingency pair dhCont and xJust from fields 1 and 2 with no wrapping element. The
 * output lands inside ide only if this runs after the ide header and before the ide footer. A line
 * with fewer than three fields is reported through Engine.CreateError with NumberLine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeIdeContingencyCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        private static readonly int dhCont = 1;
        private static readonly int xJust = 2;

        public CTeOSInfCTeIdeContingencyCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var field = Data.Split(Separator);

            try
            {
                // If field 2 is missing, dhCont is already written when xJust throws, so a lone
                // dhCont can be left in the output.
                AddTag("dhCont", field[dhCont], sb, ConhecimentoIdeContingency, "<ide>");
                AddTag("xJust", field[xJust], sb, ConhecimentoIdeContingency, "<ide>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeContingency, "<ide>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeContingency, "<ide>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
