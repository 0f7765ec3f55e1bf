/*
 * Builds the ad valorem form of the <gMonoPadrao> element. Fields 1 to 3 of the first line of Data
 * become vBCMono, pAliqMonoCBS and vCBSMono through AddTag with
 * NotaDetImpostogCBSMonoAdValoremgMonoPadrao. The element name is shared with the command that
 * emits qBCMono and adRemCBS, so the record constant is what tells the two apart in error records.
 * Failures inside the try go to Engine, and finally closes the element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogCBSMonoAdValoremgMonoPadraoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 0 is not read.
        /// </summary>
        static readonly int vBCMono = 1;
        static readonly int pAliqMonoCBS = 2;
        static readonly int vCBSMono = 3;

        public NFeDetImpostogCBSMonoAdValoremgMonoPadraoCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gMonoPadrao>");

                String[] linha = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("vBCMono", linha[vBCMono], sb, NotaDetImpostogCBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>");
                    AddTag("pAliqMonoCBS", linha[pAliqMonoCBS], sb, NotaDetImpostogCBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>");
                    AddTag("vCBSMono", linha[vCBSMono], sb, NotaDetImpostogCBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>");

                }
                catch (IndexOutOfRangeException i)
                {
                    // Example: with four fields all three tags are requested; with three,
                    // linha[vCBSMono] throws and this handler records the missing-field error.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>", string.Empty, "Faltou campos necessários", i.Message));
                }
                catch (Exception e)
                {

                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>", string.Empty, "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</gMonoPadrao>");
                }
            }
        }

    }
}
