/*
 * Writes an <idDocAntEle> element holding the required chCTe tag from field 1 of the first line of
 * Data. Errors are tied to the ConhecimentoDocAntEmiDocAntIdDocAntEle context, and the closing tag
 * is written in a finally block.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormDocAntEmiIdEleCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Only field read; index 0 is skipped.
        /// </summary>
        private static readonly int chCTe = 1;
        public CTeInfCTeNormDocAntEmiIdEleCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<idDocAntEle>");

                string[] campos = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("chCTe", campos[chCTe], sb, ConhecimentoDocAntEmiDocAntIdDocAntEle, "<idDocAntEle>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoDocAntEmiDocAntIdDocAntEle, "<idDocAntEle>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoDocAntEmiDocAntIdDocAntEle, "<idDocAntEle>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</idDocAntEle>");
                }
            }
        }
    }
}
