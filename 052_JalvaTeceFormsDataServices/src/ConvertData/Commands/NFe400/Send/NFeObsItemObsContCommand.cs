/*
 * Writes one obsCont element from a separated data line. Column 1 becomes the xCampo attribute
 * through AddAttributes, and column 2 becomes the xTexto child tag. The closing tag is appended
 * here, so the element is complete after one call.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeObsItemObsContCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeObsItemObsContCommand(string data) : base(data)
        {
        }

        private static readonly int xCampo = 1;
        private static readonly int xTexto = 2;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);

            try {
                // Both columns are required. A line with fewer than three columns raises
                // IndexOutOfRangeException, which is logged as missing fields.
                AddAttributes("obsCont", "xCampo", columns[xCampo], sb, NotaObsItemObsCont);
                AddTag("xTexto", columns[xTexto], sb, NotaObsItemObsCont, "<obsCont>");

            } catch (System.IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaObsItemObsCont,
                    "<obsCont>",
                    "",
                    "Faltou campos necessários",
                    e.Message
                 ));
            }
            catch (System.Exception e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaObsItemObsCont,
                    "<obsCont>",
                    "",
                    "Erro não identificado",
                    e.Message
                 ));
            }
            finally
            {
                // Placed in finally so obsCont is closed even when a column is missing or AddTag
                // fails.
                sb.Append("</obsCont>");
            }
        }
    }
}
