/*
 * Emits an infCTeMultimodal element with one chCTeMultimodal child taken from field 1 of the
 * command's first data line. Execute opens the element and splits the line on the base class
 * Separator. It then passes the value to AddTag with the ConhecimentoInfServVincInfCTeMultimodal
 * group and closes the element after the try block. Failures inside the try go to
 * Engine.CreateError instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfServVincInfCTeMultimodalCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfServVincInfCTeMultimodalCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// This is the value's position in the split line; index 0 is not read.
        /// </summary>
        private static readonly int chCTeMultimodal = 1;

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<infCTeMultimodal>");
                // Only the first line of Data is read. The split happens before the try, so a
                // failure here is not sent to Engine.CreateError.
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("chCTeMultimodal", fields[chCTeMultimodal], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoInfServVincInfCTeMultimodal,
                        "<infCTeMultimodal>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A line with a single field lands here: fields[1] throws, the child tag is
                    // skipped, and the error is recorded as "Falta Campos".
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoInfServVincInfCTeMultimodal,
                        "<infCTeMultimodal>", "",
                        "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoInfServVincInfCTeMultimodal,
                        "<infCTeMultimodal>", "",
                        "Problema não identificado", ex.Message));
                }

                // This is reached after either catch as well, because both catches swallow the
                // exception, so the element is closed even when AddTag fails.
                sb.Append("</infCTeMultimodal>");
            }
        }
    }
}
