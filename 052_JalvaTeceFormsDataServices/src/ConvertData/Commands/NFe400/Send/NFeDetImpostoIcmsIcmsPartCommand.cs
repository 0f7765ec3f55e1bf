/*
 * Writes a complete ICMSPart element from one delimited text line. The element covers
 * own-operation ICMS, ST, the FCP ST group, pBCOp and UFST, and the tax-relief group. Unlike the
 * ICMS90 commands, it opens and closes its own element within one Execute call: the opening tag is
 * appended before the split and the closing tag in finally, so the element is balanced whether the
 * fields succeed or an error is recorded. Fields come from fixed positions 1 to 21 of the first
 * line of Data, and output order follows the calls, not the positions.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcmsPartCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        static readonly int orig = 1;
        static readonly int CST = 2;

        static readonly int modBC = 3;
        static readonly int vBC = 4;
        static readonly int pRedBC = 5;
        static readonly int pICMS = 6;
        static readonly int vICMS = 7;

        static readonly int modBCST = 8;
        static readonly int pMVAST = 9;
        static readonly int pRedBCST = 10;
        static readonly int vBCST = 11;
        static readonly int pICMSST = 12;
        static readonly int vICMSST = 13;
        /// <summary>
        /// pBCOp and UFST sit at positions 14 and 15, ahead of the FCP ST values, yet they are
        /// written after the FCP ST group.
        /// </summary>
        static readonly int pBCOp = 14;
        static readonly int UFST = 15;

        static readonly int vBCFCPST = 16;
        static readonly int pFCPST = 17;
        static readonly int vFCPST = 18;

        static readonly int vICMSDeson = 19;
        static readonly int motDesICMS = 20;
        static readonly int indDeduzDeson = 21;

        public NFeDetImpostoIcmsIcmsPartCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<ICMSPart>");
                var tags = sr.ReadLine().Split(Separator);
                try
                {
                    AddTag("orig", tags[orig], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    AddTag("CST", tags[CST], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    AddTag("modBC", tags[modBC], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    AddTag("vBC", tags[vBC], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    // Among the directly indexed values, only pRedBC, pMVAST and pRedBCST go
                    // through AddOptionalTag. Each of them is still indexed here, so a line too
                    // short to reach them raises just as a mandatory field would.
                    AddOptionalTag("pRedBC", tags[pRedBC], sb);
                    AddTag("pICMS", tags[pICMS], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    AddTag("vICMS", tags[vICMS], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    AddTag("modBCST", tags[modBCST], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    AddOptionalTag("pMVAST", tags[pMVAST], sb);
                    AddOptionalTag("pRedBCST", tags[pRedBCST], sb);
                    AddTag("vBCST", tags[vBCST], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    AddTag("pICMSST", tags[pICMSST], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    AddTag("vICMSST", tags[vICMSST], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    //Grupo de Tributação do FCP (Opcional)
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMSPart, "<ICMSPart>",
                        new Tag("vBCFCPST", tags, vBCFCPST, false),
                        new Tag("pFCPST", tags, pFCPST, false),
                        new Tag("vFCPST", tags, vFCPST, false)
                    );
                    // For a line of 15 fields (positions 0 to 14), tags[pBCOp] still resolves but
                    // tags[UFST] at 15 raises. The error is then recorded with UFST absent, and
                    // finally still closes ICMSPart.
                    AddTag("pBCOp", tags[pBCOp], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    AddTag("UFST", tags[UFST], sb, NotaDetImpostoICMSPart, "<ICMSPart>");
                    //Grupo de Tributação do ICMS Desonerado (Opcional)
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMSPart, "<ICMSPart>",
                        new Tag("vICMSDeson", tags, vICMSDeson, false),
                        new Tag("motDesICMS", tags, motDesICMS, false),
                        new Tag("indDeduzDeson ", tags, indDeduzDeson, true)
                    );
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Values appended before the failing position remain inside the ICMSPart
                    // element.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSPart, "<ICMSPart>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSPart, "<ICMSPart>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</ICMSPart>");
                }
            }
        }
    }
}
