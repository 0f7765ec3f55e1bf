/*
 * Writes a complete card element for a payment from one separated data line. tpIntegra in column 1
 * is required. CNPJ, tBand, cAut, CNPJReceb and idTermPag in columns 2 to 6 are optional. The
 * element is opened and closed in the same call, and any exception is logged through the engine
 * instead of thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send {

    internal class NFePagCardCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePagCardCommand(string data) : base(data)
        {

        }

        private static readonly int tpIntegra = 1;
        private static readonly int CNPJ = 2;
        private static readonly int tBand = 3;
        private static readonly int cAut = 4;
        private static readonly int CNPJReceb = 5;
        private static readonly int idTermPag = 6;

        public void Execute(StringBuilder sb)
        {
            // Appended before the split and the try, so the closing tag in finally always has a
            // matching opener.
            sb.Append("<card>");
            var columns = Data.Split(Separator);
            try
            {
                // This is the only direct index. A line with a single column throws here and is
                // reported as missing fields.
                AddTag("tpIntegra", columns[tpIntegra], sb, NotaPagCard, "<card>");
                // Optional tags receive the array and an index rather than a value, so these lines
                // do no indexing of their own.
                AddOptionalTag("CNPJ", columns, CNPJ, sb);
                AddOptionalTag("tBand", columns, tBand, sb);
                AddOptionalTag("cAut", columns, cAut, sb);
                AddOptionalTag("CNPJReceb", columns, CNPJReceb, sb);
                AddOptionalTag("idTermPag", columns, idTermPag, sb);

            }
            catch (System.IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaEmit,
                    "<card>",
                    "",
                    "Faltou campos necessários",
                    e.Message
                 ));
            }
            catch (System.Exception e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaEmit,
                    "<card>",
                    "",
                    "Erro não identificado",
                    e.Message
                 ));
            }
            finally
            {
                sb.Append("</card>");
            }
        }
    }
}
