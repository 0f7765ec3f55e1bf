/*
 * Writes one <defensivo> element from the first line of the command data. Fields 1 and 2 of the
 * split line become the nReceituario and CPFRespTec tags. A missing field is recorded through
 * Engine.CreateError as a "missing fields" error instead of being thrown. The closing tag is
 * appended in finally, so the element stays balanced even when conversion fails partway.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeAgropecuarioDefensivoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. Index 0 is never read.
        /// </summary>
        private static readonly int nReceituario = 1, CPFRespTec = 2;

        public NFeAgropecuarioDefensivoCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {

            using (StringReader sr = new StringReader(this.Data))
            {
                sb.Append("<defensivo>");
                string[] data = sr.ReadLine().Split(Separator);

                // A tag written before the failing index stays in the output, so a line with only
                // two fields still yields nReceituario before the error is recorded.
                try
                {
                    AddTag("nReceituario", data[nReceituario], sb, NotaAgropecuarioDefensivo, "<nReceituario>");
                    AddTag("CPFRespTec", data[CPFRespTec], sb, NotaAgropecuarioDefensivo, "<CPFRespTec>");

                }
                catch (IndexOutOfRangeException error)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaAgropecuarioDefensivo, "<defensivo>", "", "Faltou campos necessários", error.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaAgropecuarioDefensivo, "<defensivo>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</defensivo>");
                }
            }
        }
    }
}
