/*
 * Produces a <gMonoReten> element from the first line of Data, passing fields 1 to 3 to AddTag as
 * qBCMonoReten, adRemCBSReten and vCBSMonoReten with the NotaDetImpostogCBSMonoAdRemgMonoReten
 * record constant. Missing fields and other failures inside the try are reported to Engine instead
 * of thrown. The finally block closes the element whether or not all the tags were written.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogCBSMonoAdRemgMonoRetenCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 0 is skipped, so a full line needs four fields.
        /// </summary>
        static readonly int qBCMonoReten = 1;
        static readonly int adRemCBSReten = 2;
        static readonly int vCBSMonoReten = 3;

        public NFeDetImpostogCBSMonoAdRemgMonoRetenCommand(String data)
           : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gMonoReten>");

                // Reading and splitting sit outside the try, so an exception from them is not
                // turned into a TransformError and reaches the caller with <gMonoReten> already
                // open.
                String[] linha = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("qBCMonoReten", linha[qBCMonoReten], sb, NotaDetImpostogCBSMonoAdRemgMonoReten, "<gMonoReten>");
                    AddTag("adRemCBSReten", linha[adRemCBSReten], sb, NotaDetImpostogCBSMonoAdRemgMonoReten, "<gMonoReten>");
                    AddTag("vCBSMonoReten", linha[vCBSMonoReten], sb, NotaDetImpostogCBSMonoAdRemgMonoReten, "<gMonoReten>");

                }
                catch (IndexOutOfRangeException i)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdRemgMonoReten, "<gMonoReten>", string.Empty, "Faltou campos necessários", i.Message));
                }
                catch (Exception e)
                {

                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdRemgMonoReten, "<gMonoReten>", string.Empty, "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</gMonoReten>");
                }
            }
        }
    }
}
