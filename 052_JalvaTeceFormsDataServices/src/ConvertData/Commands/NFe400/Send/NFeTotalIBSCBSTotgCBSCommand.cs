/*
 * Emits the gCBS element with vDif, vDevTrib, vCBS, vCredPres and vCredPresCondSus, all required,
 * from the first delimited line of Data. The opening tag is appended before the reader is created,
 * and the closing tag is in finally, so the element is closed even when fields are missing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalIBSCBSTotgCBSCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. Index 0 is never read, so a complete line needs six fields.
        /// </summary>
        private static readonly int vDif = 1;
        private static readonly int vDevTrib = 2;
        private static readonly int vCBS = 3;
        private static readonly int vCredPres = 4;
        private static readonly int vCredPresCondSus = 5;

        public NFeTotalIBSCBSTotgCBSCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<gCBS>");
            using (var sr = new StringReader(Data))
            {
                var fields = sr.ReadLine().Split(Separator);
                try
                {
                    // The order of these calls sets the order of the child elements, with vDif
                    // first.
                    AddTag("vDif", fields[vDif], sb, AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgCBS, "<gCBS>");
                    AddTag("vDevTrib", fields[vDevTrib], sb, AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgCBS, "<gCBS>");
                    AddTag("vCBS", fields[vCBS], sb, AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgCBS, "<gCBS>");
                    AddTag("vCredPres", fields[vCredPres], sb, AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgCBS, "<gCBS>");
                    AddTag("vCredPresCondSus", fields[vCredPresCondSus], sb, AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgCBS, "<gCBS>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // Example: a five-field line (indices 0 to 4) writes the first four tags, and
                    // then fields[vCredPresCondSus] throws and the missing-fields error is
                    // recorded.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgCBS, "<gCBS>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgCBS, "<gCBS>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    // Runs on success and after either caught error.
                    sb.Append("</gCBS>");
                }
            }
        }
    }
}
