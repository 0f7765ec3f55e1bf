/*
 * Builds a <COFINSOutr> element whose children are CST, qBCProd, vAliqProd and vCOFINS, read from
 * fields 1 to 4 of the first line of Data. It shares the element name with the command that emits
 * vBC and pCOFINS, so the record constant NotaDetImpostoCOFINSOutrB is what tells the two apart;
 * it is passed to AddTag and to both TransformError records. Errors inside the try are reported to
 * Engine with NumberLine, and the closing tag is appended in finally.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    public class NFeDetImpostoCofinsCofinsOutrBCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        static readonly int CST = 1;

        static readonly int qBCProd = 2;

        static readonly int vAliqProd = 3;

        static readonly int vCOFINS = 4;

        public NFeDetImpostoCofinsCofinsOutrBCommand(String data)
            : base(data)

        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<COFINSOutr>");

                // ReadLine and Split run before the try, so an exception raised here is not turned
                // into a TransformError; it reaches the caller after the opening tag has already
                // been written.
                String[] linha = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("CST", linha[CST], sb, NotaDetImpostoCOFINSOutrB, "<COFINSOutr>");
                    AddTag("qBCProd", linha[qBCProd], sb, NotaDetImpostoCOFINSOutrB, "<COFINSOutr>");
                    AddTag("vAliqProd", linha[vAliqProd], sb, NotaDetImpostoCOFINSOutrB, "<COFINSOutr>");
                    AddTag("vCOFINS", linha[vCOFINS], sb, NotaDetImpostoCOFINSOutrB, "<COFINSOutr>");

                }
                catch (IndexOutOfRangeException i)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostoCOFINSOutrB, "<COFINSOutr>", String.Empty, "Faltou campos necessários", i.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostoCOFINSOutrB, "<COFINSOutr>", String.Empty, "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</COFINSOutr>");
                }
            }
        }
    }
}
