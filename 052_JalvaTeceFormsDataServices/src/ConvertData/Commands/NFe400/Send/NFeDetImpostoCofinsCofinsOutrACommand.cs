/*
 * Converts the first line of Data into a <COFINSOutr> element with CST, vBC, pCOFINS and vCOFINS
 * children, appended to the caller's StringBuilder. Execute writes the opening tag, splits the
 * line on the inherited Separator and passes fields 1 to 4 to AddTag with the
 * NotaDetImpostoCOFINSOutrA record constant. A missing field or any other exception inside the try
 * becomes a TransformError on Engine rather than propagating. The finally block writes the closing
 * tag, so the element is closed even after an error.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    public class NFeDetImpostoCofinsCofinsOutrACommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is never read here, so a complete line needs at
        /// least five fields.
        /// </summary>
        static readonly int CST = 1;
        static readonly int vBC = 2;
        static readonly int pCOFINS = 3;
        static readonly int vCOFINS = 4;

        public NFeDetImpostoCofinsCofinsOutrACommand(String data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<COFINSOutr>");

                String[] linha = sr.ReadLine().Split(Separator);

                try
                {

                    AddTag("CST", linha[CST], sb, NotaDetImpostoCOFINSOutrA, "<COFINSOutr>");
                    AddTag("vBC", linha[vBC], sb, NotaDetImpostoCOFINSOutrA, "<COFINSOutr>");
                    AddTag("pCOFINS", linha[pCOFINS], sb, NotaDetImpostoCOFINSOutrA, "<COFINSOutr>");
                    AddTag("vCOFINS", linha[vCOFINS], sb, NotaDetImpostoCOFINSOutrA, "<COFINSOutr>");

                }
                catch (IndexOutOfRangeException i)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostoCOFINSOutrA, "<COFINSOutr>", string.Empty, "Faltou campos necessários", i.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostoCOFINSOutrA, "<COFINSOutr>", string.Empty, "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</COFINSOutr>");
                }
            }
        }
    }
}
