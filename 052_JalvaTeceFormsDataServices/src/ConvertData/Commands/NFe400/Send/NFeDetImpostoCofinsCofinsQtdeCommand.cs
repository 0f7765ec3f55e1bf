/*
 * Emits a <COFINSQtde> element from the first line of Data, mapping fields 1 to 4 to CST, qBCProd,
 * vAliqProd and vCOFINS through AddTag under the NotaDetImpostoCOFINSQtde record constant. A
 * missing field is logged on Engine as "Faltou campos necessários" and any other failure as "Erro
 * não identificado", both tagged with NumberLine. The finally block closes the element whether or
 * not an error was recorded.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    public class NFeDetImpostoCofinsCofinsQtdeCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        static readonly int CST = 1;

        static readonly int qBCProd = 2;

        static readonly int vAliqProd = 3;

        static readonly int vCOFINS = 4;

        public NFeDetImpostoCofinsCofinsQtdeCommand(String data)
            : base(data)

        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<COFINSQtde>");

                String[] linha = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("CST", linha[CST], sb, NotaDetImpostoCOFINSQtde, "<COFINSQtde>");
                    AddTag("qBCProd", linha[qBCProd], sb, NotaDetImpostoCOFINSQtde, "<COFINSQtde>");
                    AddTag("vAliqProd", linha[vAliqProd], sb, NotaDetImpostoCOFINSQtde, "<COFINSQtde>");
                    AddTag("vCOFINS", linha[vCOFINS], sb, NotaDetImpostoCOFINSQtde, "<COFINSQtde>");
                }
                catch (IndexOutOfRangeException i)
                {
                    // Example: a line split into four fields has no index 4, so the throw comes at
                    // linha[vCOFINS] after the CST, qBCProd and vAliqProd calls have already run,
                    // and the element still gets its closing tag.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostoCOFINSQtde, "<COFINSQtde>", string.Empty, "Faltou campos necessários", i.Message));

                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostoCOFINSQtde, "<COFINSQtde>", string.Empty, "Erro não identificado", e.Message));

                }
                finally
                {
                    sb.Append("</COFINSQtde>");
                }
            }
        }
    }
}
