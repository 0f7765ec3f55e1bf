/*
 * Opens a <gIBSCBS> element and writes its vBC child from position 1 of the first
 * Separator-delimited line of Data. The element is left open;
 * NFeDetImpostoIBSCBSgIBSCBSFooterCommand appends the matching </gIBSCBS>. Errors are recorded
 * through Engine.CreateError instead of propagating.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSgIBSCBSCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIBSCBSgIBSCBSCommand(string data): base(data) { }
        #region Constantes
        private static readonly int vBC = 1;
        #endregion

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<gIBSCBS>");

                string[] line = reader.ReadLine().Split(Separator);

                try
                {
                    // Only position 1 is read. A line with a single field throws here and is
                    // recorded as missing fields, leaving <gIBSCBS> open with no vBC child.
                    AddTag("vBC", line[vBC], sb, NotaDetImpostoIBSCBSgIBSCBS, "<gIBSCBS>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgIBSCBS, "<gIBSCBS>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgIBSCBS, "<gIBSCBS>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
