/*
 * Writes a gEstornoCred element from the first data line, split on Separator, with two required
 * fields: vIBSEstCred at index 1 and vCBSEstCred at index 2. Both are handed to AddTag in that
 * order. A failure is reported through Engine.CreateError, and finally appends the closing tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpIBSCBSgEstornoCredCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {

        private static readonly int vIBSEstCred = 1;
        private static readonly int vCBSEstCred = 2;

        public CTeImpIBSCBSgEstornoCredCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(this.Data))
            {
                string[] values = stringReader.ReadLine().Split(Separator);
                // Both the opening and closing tags use AppendLine, so each ends with a line
                // break.
                sb.AppendLine("<gEstornoCred>");

                try
                {
                    AddTag("vIBSEstCred", values[vIBSEstCred], sb, ConhecimentoImpIBSCBSgEstornoCred, "<gEstornoCred>");
                    // With a line of two fields (indices 0 and 1), vIBSEstCred is already handed
                    // over when values[2] throws, so only that field appears before the closing
                    // tag.
                    AddTag("vCBSEstCred", values[vCBSEstCred], sb, ConhecimentoImpIBSCBSgEstornoCred, "<gEstornoCred>");

                }
                catch (IndexOutOfRangeException i)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpIBSCBSgEstornoCred, "<gEstornoCred>", "", "Falta Campos", i.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpIBSCBSgEstornoCred, "<gEstornoCred>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.AppendLine("</gEstornoCred>");
                }
            }
        }
    }
}
