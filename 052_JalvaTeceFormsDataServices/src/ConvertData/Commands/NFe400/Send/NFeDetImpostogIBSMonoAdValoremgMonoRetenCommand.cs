/*
 * Builds a <gMonoReten> group with vBCMonoReten, pAliqMonoReten and vIBSMonoReten, taken from
 * positions 1 to 3 of the first Separator-delimited line of Data. Each value goes to AddTag under
 * the NotaDetImpostogIBSMonoAdValoremgMonoReten context. Index errors are logged as missing fields
 * and other exceptions as unidentified errors, both through Engine.CreateError. The finally block
 * closes the group whatever happened.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class  NFeDetImpostogIBSMonoAdValoremgMonoRetenCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostogIBSMonoAdValoremgMonoRetenCommand(string data) : base(data) { }

        #region Constantes
        /// <summary>
        /// These are positions in the split line. Index 0 is not read, so a full record has at
        /// least four fields.
        /// </summary>
        private static readonly int vBCMonoReten = 1;
        private static readonly int pAliqMonoReten = 2;
        private static readonly int vIBSMonoReten = 3;
        #endregion

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                
                sb.Append("<gMonoReten>");

                string[] line = reader.ReadLine().Split(Separator);

                try
                {
                    // The children are appended in this order. With three fields, vBCMonoReten and
                    // pAliqMonoReten are written, and line[3] throws before vIBSMonoReten.
                    AddTag("vBCMonoReten", line[vBCMonoReten], sb, NotaDetImpostogIBSMonoAdValoremgMonoReten, "<gMonoReten>");
                     AddTag("pAliqMonoReten", line[pAliqMonoReten], sb, NotaDetImpostogIBSMonoAdValoremgMonoReten, "<gMonoReten>");
                     AddTag("vIBSMonoReten", line[vIBSMonoReten], sb, NotaDetImpostogIBSMonoAdValoremgMonoReten, "<gMonoReten>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSMonoAdValoremgMonoReten, "<gMonoReten>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                     Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSMonoAdValoremgMonoReten, "<gMonoReten>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gMonoReten>");
                }
            }
        }
    }
}
