/*
 * Writes an <infCteComp> element containing the single required chCTe tag, read from field 1 of
 * the first line of Data. A line with only one part triggers the missing-fields TransformError,
 * and the element is still closed afterwards.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeCompCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeCompCommand(string data) : base(data) { }

        /// <summary>
        /// The only field read; the line needs at least two parts.
        /// </summary>
        private static readonly int chCTe = 1;
        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<infCteComp>");

                string[] campos = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("chCTe", campos[chCTe], sb, ConhecimentoInfCTeComp, "<infCTeComp>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeComp, "<infCTeComp>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeComp, "<infCTeComp>", "", "Problema não identificado", ex.Message));
                }

                // Reached after success or after either catch, so the element is always closed
                // once opened.
                sb.Append("</infCteComp>");
            }
        }
    }
}
