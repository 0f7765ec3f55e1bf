/*
 * Opens an IBSCBS XML element and writes its CST and cClassTrib children from fields 1 and 2 of
 * the first line of Data, followed by an optional indDoacao from field 3. The element is not
 * closed here; CTeImpIBSCBSFooterCommand appends the matching close tag. Field errors go to
 * Engine.CreateError under the IBSCBS record context.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpIBSCBSCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpIBSCBSCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            using (var lineReader = new System.IO.StringReader(Data))
            {
                var headerLine = lineReader.ReadLine();
                var lineFields = headerLine.Split(Separator);
                // The opening tag is written before the try block, so it is in sb even if every
                // field read fails.
                sb.Append("<IBSCBS>");
                try
                {
                    AddTag("CST", lineFields[CST], sb, ConhecimentoImpIBSCBS, "<IBSCBS>");
                    AddTag("cClassTrib", lineFields[cClassTrib], sb, ConhecimentoImpIBSCBS, "<IBSCBS>");
                    // Unlike the two calls above, this one receives the whole array and the index
                    // instead of an indexed value. Any check on the index happens inside the
                    // helper, not here.
                    AddOptionalTag("indDoacao", lineFields, indDoacao, sb);
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpIBSCBS, "<IBSCBS>", "", $"Falta Campos", e.Message));
                }
                catch (System.Exception e)
                {

                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpIBSCBS, "<IBSCBS>", "", $"Problema não identificado", e.Message));
                }
            }
        }

        /// <summary>
        /// Positions of the fields in the split line; indDoacao at 3 is the only optional one.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int cClassTrib = 2;
        private static readonly int indDoacao = 3;
    }
}
