/*
 * Writes the contingency entries dhCont and xJust from fields 1 and 2 of a record split on
 * Separator into the ide element, which this command neither opens nor closes. Errors are reported
 * through Engine.CreateError against the ConhecimentoIdeContingency section.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeIdeContingencyCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int dhCont = 1;
        private static readonly int xJust = 2;

        public CTeOSInfCTeIdeContingencyCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var campos = Data.Split(Separator);

            try
            {
                // The tags go straight into sb, so this must run after CTeOSInfCTeIdeHeaderCommand
                // appends <ide> and before CTeOSInfCTeIdeFooterCommand closes it.
                AddTag("dhCont", campos[dhCont], sb, ConhecimentoIdeContingency, "<ide>");
                AddTag("xJust", campos[xJust], sb, ConhecimentoIdeContingency, "<ide>");
            }
            catch (IndexOutOfRangeException err)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeContingency, "<ide>", "",
                    "Falta Campos", err.Message));
            }
            catch (Exception err)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeContingency, "<ide>", "",
                    "Problema não identificado", err.Message));
            }
        }
    }
}
