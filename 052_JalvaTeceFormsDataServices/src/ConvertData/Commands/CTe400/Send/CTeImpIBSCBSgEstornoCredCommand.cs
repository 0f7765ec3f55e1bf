/*
 * Writes a gEstornoCred XML element holding vIBSEstCred and vCBSEstCred, taken from fields 1 and 2
 * of the first line of Data. The opening tag comes before the try block and the closing tag comes
 * in finally, so the element is closed even when a field is missing. Exceptions are turned into
 * TransformError entries on Engine instead of reaching the caller.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpIBSCBSgEstornoCredCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpIBSCBSgEstornoCredCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            using (var lineReader = new System.IO.StringReader(Data))
            {
                var headerLine = lineReader.ReadLine();
                var lineFields = headerLine.Split(Separator);
                // AppendLine puts a line break after the opening tag; the closing tag is written
                // the same way.
                sb.AppendLine("<gEstornoCred>");

                try
                {
                    // Both values are required through AddTag. If the line has only two fields,
                    // vCBSEstCred at index 2 throws, and only vIBSEstCred stays inside the
                    // element.
                    AddTag("vIBSEstCred", lineFields[vIBSEstCred], sb, ConhecimentoImpIBSCBSgEstornoCred, "<gEstornoCred>");
                    AddTag("vCBSEstCred", lineFields[vCBSEstCred], sb, ConhecimentoImpIBSCBSgEstornoCred, "<gEstornoCred>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpIBSCBSgEstornoCred, "<gEstornoCred>", "", $"Falta Campos", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpIBSCBSgEstornoCred, "<gEstornoCred>", "", $"Problema não identificado", e.Message));
                }
                finally
                {
                    // This runs after either catch as well, so a failed record still yields a
                    // balanced gEstornoCred element.
                    sb.AppendLine("</gEstornoCred>");
                }

            }

        }

        /// <summary>
        /// Field positions within the split line; index 0 is skipped.
        /// </summary>
        private static readonly int vIBSEstCred = 1;
        private static readonly int vCBSEstCred = 2;
    }
}
