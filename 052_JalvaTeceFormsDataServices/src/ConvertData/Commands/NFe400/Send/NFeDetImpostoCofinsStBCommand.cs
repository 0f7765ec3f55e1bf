/*
 * Builds the quantity-based <COFINSST> element. Fields 1 to 3 of the first line of Data become
 * qBCProd, vAliqProd and vCOFINS through AddTag with NotaDetImpostoCOFINSSTB, and field 4, when
 * the line has it, becomes indSomaCOFINSST through AddOptionalTag. It emits the same element name
 * as the command that uses vBC and pCOFINS, differing only in children and record constant.
 * Failures inside the try are recorded on Engine, and finally closes the element.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    public class NFeDetImpostoCofinsStBCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        static readonly int qBCProd = 1;

        static readonly int vAliqProd = 2;

        static readonly int vCOFINS = 3;

        static readonly int indSomaCOFINSST = 4;

        public NFeDetImpostoCofinsStBCommand(String data)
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
                    AddTag("qBCProd", linha[qBCProd], sb, NotaDetImpostoCOFINSSTB, "<COFINSST>");
                    AddTag("vAliqProd", linha[vAliqProd], sb, NotaDetImpostoCOFINSSTB, "<COFINSST>");
                    AddTag("vCOFINS", linha[vCOFINS], sb, NotaDetImpostoCOFINSSTB, "<COFINSST>");

                    // The Length check keeps the optional field from raising
                    // IndexOutOfRangeException, so a four-field line produces only the three
                    // required tags and no error.
                    if (linha.Length > 4)
                    {
                        AddOptionalTag("indSomaCOFINSST", linha[indSomaCOFINSST], sb);
                    }

                }
                catch (IndexOutOfRangeException i)
                {
                    // Reached when the line has fewer than four fields; for example, three fields
                    // fail at linha[vCOFINS].
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostoCOFINSSTB, "<COFINSST>", string.Empty, "Faltou campos necessários", i.Message));
                }
                catch (Exception e)
                {

                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostoCOFINSSTB, "<COFINSST>", string.Empty, "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</COFINSST>");
                }
            }
        }
    }
}
