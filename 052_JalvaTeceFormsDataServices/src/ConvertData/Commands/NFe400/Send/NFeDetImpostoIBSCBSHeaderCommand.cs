/*
 * Opens an <IBSCBS> element and fills its first children from one delimited text line: CST from
 * field 1, cClassTrib from field 2 and, when given, indDoacao from field 3, with field 0 not read.
 * A short line or any other exception is logged through Engine.CreateError instead of being
 * thrown. Unlike the group commands that close their element in finally, nothing here appends
 * </IBSCBS>, so the element is still open when Execute returns.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Tags;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line; the order of the AddTag calls below, not these
        /// numbers, sets the order of the output elements.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int cClassTrib = 2;
        private static readonly int indDoacao = 3;

        public NFeDetImpostoIBSCBSHeaderCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<IBSCBS>");
                // Only the first line of Data is used; an empty Data makes ReadLine return null,
                // and Split then throws here, outside the try.
                string[] arrFields = sr.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    AddTag("CST", arrFields[CST], sb, NotaDetImpostoIBSCBS, "<IBSCBS>");
                    AddTag("cClassTrib", arrFields[cClassTrib], sb, NotaDetImpostoIBSCBS, "<IBSCBS>");
                    AddOptionalTag("indDoacao", arrFields, indDoacao, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBS, "<IBSCBS>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBS, "<IBSCBS>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
