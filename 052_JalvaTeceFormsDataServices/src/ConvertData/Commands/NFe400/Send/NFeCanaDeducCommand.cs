/*
 * Writes one deduc element with an xDed tag and a vDed tag taken from fields 1 and 2 of the first
 * line of Data. Both are required and use NotaCanaDeduc as the error context. Missing fields and
 * other exceptions are recorded through Engine.CreateError with NumberLine instead of being
 * thrown. The closing tag is written in finally, so every call leaves a complete element.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeCanaDeducCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are field positions in the split line; index 0 is not read.
        /// </summary>
        private static readonly int xDed = 1;
        private static readonly int vDed = 2;

        public NFeCanaDeducCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {                
                sb.Append("<deduc>");

                // Only the first line of Data is split; any lines after it are ignored.
                string[] SN = strReader.ReadLine().Split(Separator);

                try
                {
                    AddTag("xDed", SN[xDed], sb, NotaCanaDeduc, "<deduc>");
                    // If field 2 is missing, xDed has already been written by this point, so the
                    // element closes with only that child.
                    AddTag("vDed", SN[vDed], sb, NotaCanaDeduc, "<deduc>");
                }
                catch (IndexOutOfRangeException exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaCanaDeduc, "<deduc>", string.Empty, "Faltou campos necessários", exception.Message));
                }
                catch (Exception exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaCanaDeduc, "<deduc>", string.Empty, "Erro não identificado", exception.Message));
                }
                finally
                {
                    // This runs after a recorded error as well, so the deduc element is always
                    // closed.
                    sb.Append("</deduc>");
                }
            }
        }
    }
}
