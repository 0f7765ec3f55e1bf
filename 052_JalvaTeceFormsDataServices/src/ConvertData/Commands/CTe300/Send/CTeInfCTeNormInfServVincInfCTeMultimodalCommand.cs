/*
 * Writes one infCTeMultimodal element from the first line of the command's data. The line is split
 * on the base class Separator, and field 1 becomes the chCTeMultimodal child; field 0 is not read.
 * A line that is too short, or any other exception, is reported to Engine with the line number
 * instead of being thrown. The end tag is still appended after the catch blocks, so the element
 * stays balanced.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfServVincInfCTeMultimodalCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// This is an index into the split fields; a line split into two fields yields its second
        /// one here.
        /// </summary>
        private static readonly int chCTeMultimodal = 1;

        public CTeInfCTeNormInfServVincInfCTeMultimodalCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<infCTeMultimodal>");
                var linha = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("chCTeMultimodal", linha[chCTeMultimodal], sb, ConhecimentoInfServVincInfCTeMultimodal, "<infCTeMultimodal>");


                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfServVincInfCTeMultimodal, "<infCTeMultimodal>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfServVincInfCTeMultimodal, "<infCTeMultimodal>", "", "Problema não identificado", ex.Message));
                }
                sb.Append("</infCTeMultimodal>");
            }
        }
    }
}
