/*
 * Closes the pag element opened by NFePagHeaderCommand. Before closing, it writes an optional
 * vTroco tag from column 1 of its data line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    internal class NFePagFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePagFooterCommand(string data) : base(data) { }

        private static readonly int vTroco = 1;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);
            try
            {
                // vTroco must be written before the closing tag because it belongs inside pag.
                AddOptionalTag("vTroco", columns, vTroco, sb);
            }
            catch (System.IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaPag,
                    "<pag>",
                    "",
                    "Faltou campos necessários",
                    e.Message
                 ));
            }
            catch (System.Exception e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaPag,
                    "<pag>",
                    "",
                    "Erro não identificado",
                    e.Message
                 ));
            }
            finally
            {
                // Placed in finally so pag is closed even if writing vTroco fails.
                sb.Append("</pag>");
            }
        }
    }
}
