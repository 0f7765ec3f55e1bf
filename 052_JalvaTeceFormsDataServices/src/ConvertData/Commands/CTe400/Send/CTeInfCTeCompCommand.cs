/*
 * Builds an <infCteComp> element around the required chCTe field, taken from position 1 of the
 * first line of Data. The element is appended to the caller's StringBuilder. Failures inside the
 * try are logged on Engine with ConhecimentoInfCTeComp as context, and the closing tag is written
 * after the handlers.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeCompCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Only position 1 is read, so a record needs two fields.
        /// </summary>
        private static readonly int chCTe = 1;

        public CTeInfCTeCompCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {

            using (StringReader reader = new StringReader(Data))
            {

                // Appended before the split, which is outside the try, so an exception there
                // leaves this tag in sb.
                sb.Append("<infCteComp>");
                string[] values = reader.ReadLine().Split(Separator);
                try
                {
                    // AddTag receives ConhecimentoInfCTeComp and the element tag as context for
                    // anything it reports.
                    AddTag("chCTe", values[chCTe], sb, ConhecimentoInfCTeComp, "<infCTeComp>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A one-field record (no separator) makes values[1] throw, so the element is
                    // closed with no chCTe inside.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeComp, "<infCTeComp>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeComp, "<infCTeComp>", "", "Problema não identificado", ex.Message));
                }
                // Not in a finally. It runs after either catch, because both swallow the
                // exception.
                sb.Append("</infCteComp>");

            }
        }
    }
}
