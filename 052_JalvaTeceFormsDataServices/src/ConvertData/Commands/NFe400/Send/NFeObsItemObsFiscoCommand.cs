/*
 * Writes one complete obsFisco element from a separated data line. Column 1 goes into the xCampo
 * attribute via AddAttributes, and column 2 goes into an xTexto child tag. The element is closed
 * in the same call.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeObsItemObsFiscoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeObsItemObsFiscoCommand(string data) : base(data)
        {
        }

        private static readonly int xCampo = 1;
        private static readonly int xTexto = 2;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);

            try {
                // Both values are indexed directly. With fewer than three columns, the first
                // out-of-range index throws and is logged as missing fields.
                AddAttributes("obsFisco", "xCampo", columns[xCampo], sb, NotaObsItemObsFisco);
                AddTag("xTexto", columns[xTexto], sb, NotaObsItemObsFisco, "<obsFisco>");
            }
            catch (System.IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaObsItemObsFisco,
                    "<obsFisco>",
                    "",
                    "Faltou campos necessários",
                    e.Message
                 ));
            }
            catch (System.Exception e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaObsItemObsFisco,
                    "<obsFisco>",
                    "",
                    "Erro não identificado",
                    e.Message
                 ));
            }
            finally
            {
                // Placed in finally so obsFisco is closed whether or not the attribute and tag
                // were written.
                sb.Append("</obsFisco>");
            }
        }
    }
}
