/*
 * Writes a <gpBioDiferenca> element with qBCBioComb and vCBSDiferenca, taken from fields 1 and 2
 * of the first line of Data and passed to AddTag under NotaDetImpostogCBSMonoAdRemgpBioDiferenca.
 * If the line has fewer than three fields, or another exception arises in the try, a
 * TransformError with NumberLine goes to Engine. The closing tag is still appended in finally.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogCBSMonoAdRemgpBioDiferencaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        static readonly int qBCBioComb = 1;
        static readonly int vCBSDiferenca = 2;

        public NFeDetImpostogCBSMonoAdRemgpBioDiferencaCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gpBioDiferenca>");

                String[] linha = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("qBCBioComb", linha[qBCBioComb], sb, NotaDetImpostogCBSMonoAdRemgpBioDiferenca, "<gpBioDiferenca>");
                    AddTag("vCBSDiferenca", linha[vCBSDiferenca], sb, NotaDetImpostogCBSMonoAdRemgpBioDiferenca, "<gpBioDiferenca>");
                }
                catch (IndexOutOfRangeException i)
                {
                    // Example: a two-field line gets through the qBCBioComb call but throws at
                    // linha[vCBSDiferenca], since index 2 does not exist; the element then closes
                    // after only that first AddTag call.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdRemgpBioDiferenca, "<gpBioDiferenca>", string.Empty, "Faltou campos necessários", i.Message));
                }
                catch (Exception e)
                {

                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdRemgpBioDiferenca, "<gpBioDiferenca>", string.Empty, "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</gpBioDiferenca>");
                }
            }
        }
    }
}
