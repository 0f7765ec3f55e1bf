/*
 * Turns one delimited line into a <gMonoDif> element with four required children, taken in order
 * from fields 1 to 4: pDifIBS, vIBSMonoDif, pDifCBS and vCBSMonoDif. Field 0 is not read. The
 * start tag goes out before parsing and the end tag in finally, so a logged error still leaves a
 * closed element.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Tags;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSgMonoDifCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int pDifIBS = 1;
        private static readonly int vIBSMonoDif = 2;
        private static readonly int pDifCBS = 3;
        private static readonly int vCBSMonoDif = 4;

        public NFeDetImpostoIBSCBSgMonoDifCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gMonoDif>");

                // Only the first line of Data is used. When Data is empty, ReadLine returns null
                // and Split throws here, before the try, so no TransformError is made and the
                // start tag above is left without its end tag.
                string[] arrFields = sr.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    AddTag("pDifIBS", arrFields[pDifIBS], sb, NotaDetImpostoIBSCBSgMonoDif, "<gMonoDif>");
                    AddTag("vIBSMonoDif", arrFields[vIBSMonoDif], sb, NotaDetImpostoIBSCBSgMonoDif, "<gMonoDif>");
                    AddTag("pDifCBS", arrFields[pDifCBS], sb, NotaDetImpostoIBSCBSgMonoDif, "<gMonoDif>");
                    AddTag("vCBSMonoDif", arrFields[vCBSMonoDif], sb, NotaDetImpostoIBSCBSgMonoDif, "<gMonoDif>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgMonoDif, "<gMonoDif>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgMonoDif, "<gMonoDif>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gMonoDif>");
                }
            }
        }
    }
}
