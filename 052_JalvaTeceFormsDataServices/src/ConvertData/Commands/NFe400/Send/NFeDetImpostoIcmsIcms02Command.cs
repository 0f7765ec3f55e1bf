/*
 * Converts one delimited text record into an ICMS02 XML element in the shared StringBuilder.
 * Execute splits the first line of Data on Separator and appends orig, CST, qBCMono, adRemICMS and
 * vICMSMono in that order. Failures are reported through Engine.CreateError, and the finally block
 * closes the element.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms02Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int adRemICMS = 3;
        private static readonly int vICMSMono = 4;
        private static readonly int qBCMono = 5;

        public NFeDetImpostoIcmsIcms02Command(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {

            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS02>");
                string[] lines = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("orig", lines[orig], sb, NotaDetImpostoICMS02, "<ICMS02>");

                    AddTag("CST", lines[CST], sb, NotaDetImpostoICMS02, "<ICMS02>");

                    // The XML order follows the calls, not the field positions: qBCMono sits at
                    // index 5 but is written before adRemICMS (3) and vICMSMono (4). This overload
                    // takes the array and the index, so the indexing happens inside AddOptionalTag
                    // rather than in this line.
                    AddOptionalTag("qBCMono", lines, qBCMono, sb);

                    AddTag("adRemICMS", lines[adRemICMS], sb, NotaDetImpostoICMS02, "<ICMS02>");

                    AddTag("vICMSMono", lines[vICMSMono], sb, NotaDetImpostoICMS02, "<ICMS02>");

                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS02, "<ICMS02>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS02, "<ICMS02>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</ICMS02>");
                }
            }
        }



    }
}
