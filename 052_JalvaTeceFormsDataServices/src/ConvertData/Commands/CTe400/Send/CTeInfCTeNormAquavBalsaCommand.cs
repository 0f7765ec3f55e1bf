/*
 * Writes a complete balsa element holding xBalsa, taken from field 1 of Data split on Separator.
 * Both exception types are caught and recorded through Engine.CreateError, so control always
 * reaches the closing append after the try block.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAquavBalsaCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int xBalsa = 1;

        public CTeInfCTeNormAquavBalsaCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<balsa>");
            // Splits the whole Data string rather than reading its first line, so every Separator
            // in Data yields a field.
            string[] lineSplit = Data.Split(Separator);
            try
            {
                AddTag("xBalsa", lineSplit[xBalsa], sb, ConhecimentoAquavBalsa, "<balsa>");
            }
            catch (IndexOutOfRangeException error)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavBalsa, "<balsa>", "", "Falta Campos", error.Message));
            }
            catch (Exception error)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavBalsa, "<balsa>", "", "Problema não identificado", error.Message));
            }
            // Reached whether or not a catch ran, because both catches swallow their exception and
            // no code returns early.
            sb.Append("</balsa>");
        }
    }
}
