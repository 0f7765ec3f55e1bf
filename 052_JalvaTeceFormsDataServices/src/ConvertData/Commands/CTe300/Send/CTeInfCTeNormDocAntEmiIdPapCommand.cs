/*
 * Builds an <idDocAntPap> element from fields 1 to 5 of the first line of Data: tpDoc, serie,
 * subser, nDoc and dEmi, in that order. All are written with AddTag except subser, which uses
 * AddOptionalTag. A missing field or any other exception is logged with NumberLine under this
 * record's context, and the finally block closes the element either way.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormDocAntEmiIdPapCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormDocAntEmiIdPapCommand(string data) : base(data) { }

        /// <summary>
        /// Positions in the split line; index 0 is not read, so a complete line has at least six
        /// parts.
        /// </summary>
        private static readonly int tpDoc = 1;
        private static readonly int serie = 2;
        private static readonly int subser = 3;
        private static readonly int nDoc = 4;
        private static readonly int dEmi = 5;
        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<idDocAntPap>");

                string[] campos = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("tpDoc", campos[tpDoc], sb, ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>");
                    AddTag("serie", campos[serie], sb, ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>");
                    // Even though subser is optional, its index must exist. Example: a line of
                    // three parts fails at campos[3] after tpDoc and serie were written.
                    AddOptionalTag("subser", campos[subser], sb);
                    AddTag("nDoc", campos[nDoc], sb, ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>");
                    AddTag("dEmi", campos[dEmi], sb, ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</idDocAntPap>");
                }
            }
        }
    }
}
