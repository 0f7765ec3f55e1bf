/*
 * Writes a <COFINSST> element from the first line of Data. Fields 1 to 3 become the required vBC,
 * pCOFINS and vCOFINS tags, and field 4, when present, becomes the optional indSomaCOFINSST tag
 * via AddOptionalTag. Required fields go through AddTag with NotaDetImpostoCOFINSSTA. A short line
 * or any other exception is recorded on Engine with NumberLine, and the closing tag is appended in
 * finally.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    public class NFeDetImpostoCofinsStACommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 0 is not read.
        /// </summary>
        static readonly int vBC = 1;

        static readonly int pCofins = 2;

        static readonly int vCofins = 3;

        static readonly int indSomaCOFINSST = 4;

        public NFeDetImpostoCofinsStACommand(String data)
          : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<COFINSST>");

                String[] linha = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("vBC", linha[vBC], sb, NotaDetImpostoCOFINSSTA, "<COFINSST>");
                    AddTag("pCOFINS", linha[pCofins], sb, NotaDetImpostoCOFINSSTA, "<COFINSST>");
                    AddTag("vCOFINS", linha[vCofins], sb, NotaDetImpostoCOFINSSTA, "<COFINSST>");

                    // Example: a line of four fields (indices 0 to 3) skips the optional tag with
                    // no error, while a fifth field, even an empty one from a trailing separator,
                    // is handed to AddOptionalTag.
                    if (linha.Length > 4)
                    {
                        AddOptionalTag("indSomaCOFINSST", linha[indSomaCOFINSST], sb);
                    }

                }
                catch (IndexOutOfRangeException i)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostoCOFINSSTA, "<COFINSST>", string.Empty, "Faltou campos necessários", i.Message));
                }
                catch (Exception e)
                {

                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostoCOFINSSTA, "<COFINSST>", string.Empty, "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</COFINSST>");
                }
            }
        }
    }
}
