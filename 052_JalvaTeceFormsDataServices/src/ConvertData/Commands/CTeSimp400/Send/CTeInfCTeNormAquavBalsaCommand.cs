/*
 * Writes a complete <balsa> element holding a single required xBalsa tag. Unlike the reader-based
 * commands, it splits the whole Data string. Errors are reported to the engine, and the closing
 * tag is still appended afterwards.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAquavBalsaCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly Int32 xBalsa = 1;

        public CTeInfCTeNormAquavBalsaCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append("<balsa>");
            // The whole Data string is split with no ReadLine. Any line break in it stays inside a
            // field instead of cutting the record short.
            String[] fields = Data.Split(Separator);
            try
            {
                AddTag("xBalsa", fields[xBalsa], sb, ConhecimentoAquavBalsa, "<balsa>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(
                    new TransformError(NumberLine, ConhecimentoAquavBalsa, "<balsa>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(
                    new TransformError(NumberLine, ConhecimentoAquavBalsa, "<balsa>", "", "Problema não identificado",
                        e.Message));
            }
            // This sits after the try instead of in a finally. Both catches absorb the exception,
            // so </balsa> is still appended after a reported error.
            sb.Append("</balsa>");
        }

        #endregion
    }
}
