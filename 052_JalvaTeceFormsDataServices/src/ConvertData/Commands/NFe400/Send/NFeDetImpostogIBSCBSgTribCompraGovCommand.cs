/*
 * Converts one text line into a gTribCompraGov element with six values: an aliquot and a tax
 * amount for each of IBSUF, IBSMun and CBS, taken from fields 1 through 6. Unlike the other
 * commands shown, it splits the line before writing the opening tag. It also uses AppendLine, so
 * both tags are followed by a line break. Its error descriptions also differ in wording. Missing
 * fields and other failures are logged through Engine.CreateError with NumberLine, and the closing
 * tag is always appended.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    internal class NFeDetImpostogIBSCBSgTribCompraGovCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions 1 to 6 of the split line. A complete line therefore has at least seven fields,
        /// and index 0 is not read.
        /// </summary>
        private static readonly int pAliqIBSUF = 1;
        private static readonly int vTribIBSUF = 2;
        private static readonly int pAliqIBSMun = 3;
        private static readonly int vTribIBSMun = 4;
        private static readonly int pAliqCBS = 5;
        private static readonly int vTribCBS = 6;

        public NFeDetImpostogIBSCBSgTribCompraGovCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);

                // AppendLine adds a newline after the tag, unlike the Append calls used by the
                // other group commands.
                sb.AppendLine("<gTribCompraGov>");
                try
                {
                    // Tags are written in this fixed order. With a five-field line, indices 1 to 4
                    // are written, args[5] throws, and pAliqCBS and vTribCBS are left out.
                    AddTag("pAliqIBSUF", args[pAliqIBSUF], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("vTribIBSUF", args[vTribIBSUF], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("pAliqIBSMun", args[pAliqIBSMun], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("vTribIBSMun", args[vTribIBSMun], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("pAliqCBS", args[pAliqCBS], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("vTribCBS", args[vTribCBS], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribCompraGov, "<gTribCompraGov>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // This gets the short-line case. It is caught before the general handler, so
                    // it gets its own description.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribCompraGov, "<gTribCompraGov>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribCompraGov, "<gTribCompraGov>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // This always closes the element, with a trailing newline to match the opening
                    // tag.
                    sb.AppendLine("</gTribCompraGov>");
                }
            }
        }
    }
}
