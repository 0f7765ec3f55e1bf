/*
 * Converts one delimited text record into an ICMS15 XML element in the shared StringBuilder.
 * Execute splits the first line of Data on Separator and emits orig and CST, then qBCMono,
 * adRemICMS and vICMSMono, then their Reten counterparts. It finally passes pRedAdRem and
 * motRedAdRem as one group. Failures inside the try go to Engine.CreateError, and the finally
 * block closes the element.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms15Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions; field 0 is not read. Directly indexed required fields reach index
        /// 6, while indexes 7 to 10 are only handed over together with the array.
        /// </summary>
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int adRemICMS = 3;
        private static readonly int vICMSMono = 4;
        private static readonly int adRemICMSReten = 5;
        private static readonly int vICMSMonoReten = 6;
        private static readonly int qBCMono = 7;
        private static readonly int qBCMonoReten = 8;
        private static readonly int pRedAdRem = 9;
        private static readonly int motRedAdRem = 10;

        public NFeDetImpostoIcmsIcms15Command(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {

            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS15>");
                string[] lines = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("orig", lines[orig], sb, NotaDetImpostoICMS15, "<ICMS15>");

                    AddTag("CST", lines[CST], sb, NotaDetImpostoICMS15, "<ICMS15>");

                    // Written before adRemICMS even though it sits at index 7, after the Reten
                    // fields. The output order comes from the call sequence, so reordering calls
                    // changes the XML but not which field is read.
                    AddOptionalTag("qBCMono", lines, qBCMono, sb);

                    AddTag("adRemICMS", lines[adRemICMS], sb, NotaDetImpostoICMS15, "<ICMS15>");

                    AddTag("vICMSMono", lines[vICMSMono], sb, NotaDetImpostoICMS15, "<ICMS15>");

                    // Same pattern: qBCMonoReten (index 8) comes before adRemICMSReten (index 5)
                    // in the output.
                    AddOptionalTag("qBCMonoReten", lines, qBCMonoReten, sb);

                    AddTag("adRemICMSReten", lines[adRemICMSReten], sb, NotaDetImpostoICMS15, "<ICMS15>");

                    AddTag("vICMSMonoReten", lines[vICMSMonoReten], sb, NotaDetImpostoICMS15, "<ICMS15>");

                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS15, "<ICMS15>", new Tag("pRedAdRem", lines, pRedAdRem, false), new Tag("motRedAdRem", lines, motRedAdRem, false));

                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS15, "<ICMS15>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS15, "<ICMS15>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</ICMS15>");
                }
            }
        }



    }
}
