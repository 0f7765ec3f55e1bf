/*
 * Opens a dados element and fills it with up to fourteen optional tags from columns 1 to 14 of one
 * separated data line. The element is left open for NFePixDadosGeraisFooterCommand to close. Tag
 * names are written in lower case and differ from the field names, for example column 12 becomes
 * nrreferencia. Failures are logged through the engine with this command's own messages.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send {
    internal class NFePixDadosGeraisHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixDadosGeraisHeaderCommand(string data) : base(data) { }

        /// <summary>
        /// Column positions in the split line. Column 0 is not read, and each index maps to one
        /// output tag in the calls below.
        /// </summary>
        private static readonly int CnpjEmissor = 1;
        private static readonly int Caixa = 2;
        private static readonly int CpfCnpjComprador = 3;
        private static readonly int Email = 4;
        private static readonly int NomeComprador = 5;
        private static readonly int TelefoneComprador = 6;
        private static readonly int EAN = 7;
        private static readonly int NomeItem = 8;
        private static readonly int Quantidade = 9;
        private static readonly int SKU = 10;
        private static readonly int PrecoUnitario = 11;
        private static readonly int NumeroDeReferencia = 12;
        private static readonly int ChavePix = 13;
        private static readonly int Total = 14;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);

            // Appended after the split but before the try, so the tag is opened even if every
            // field fails.
            sb.Append("<dados>");

            try
            {
                // Every field is optional and passed as the array plus an index, so none of these
                // lines indexes columns itself.
                AddOptionalTag("cnpjemissor", columns, CnpjEmissor, sb);
                AddOptionalTag("caixa", columns, Caixa, sb);
                AddOptionalTag("cnpjcpfcomprador", columns, CpfCnpjComprador, sb);
                AddOptionalTag("email", columns, Email, sb);
                AddOptionalTag("nome", columns, NomeComprador, sb);
                AddOptionalTag("telefone", columns, TelefoneComprador, sb);
                AddOptionalTag("ean", columns, EAN, sb);
                AddOptionalTag("nomeitem", columns, NomeItem, sb);
                AddOptionalTag("quantidade", columns, Quantidade, sb);
                AddOptionalTag("skuitem", columns, SKU, sb);
                AddOptionalTag("precounitario", columns, PrecoUnitario, sb);
                AddOptionalTag("nrreferencia", columns, NumeroDeReferencia, sb);
                AddOptionalTag("chavepix", columns, ChavePix, sb);
                AddOptionalTag("total", columns, Total, sb);


            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    PixDadosGerais,
                    "<dados>",
                    "",
                    "Falta Campos",
                    e.Message
                ));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    PixDadosGerais,
                    "<dados>",
                    "",
                    "Problema não identificado",
                    e.Message
                ));
            }
        }
    }
}
