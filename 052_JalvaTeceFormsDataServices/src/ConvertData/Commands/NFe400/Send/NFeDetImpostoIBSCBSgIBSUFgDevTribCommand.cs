/*
 * Wraps one delimited line in a <gDevTrib> element: vDevTrib comes from field 1 as a required tag
 * and pDevTrib from field 2 as an optional one, with field 0 not read. The start tag is written
 * before the line is parsed and the end tag in finally, so both success and the two logged error
 * cases leave the element closed.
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
    public class NFeDetImpostoIBSCBSgIBSUFgDevTribCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int vDevTrib = 1;
        private static readonly int pDevTrib = 2;

        public NFeDetImpostoIBSCBSgIBSUFgDevTribCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gDevTrib>");
                string[] arrFields = sr.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    // vDevTrib comes first in the output and the optional pDevTrib after it, the
                    // order they sit in on the line.
                    AddTag("vDevTrib", arrFields[vDevTrib], sb, NotaDetImpostogIBSCBSgIBSUFgDevTrib, "<gDevTrib>");
                    // The lookup is left to AddOptionalTag through the array and index. The direct
                    // arrFields[vDevTrib] above is different and throws IndexOutOfRangeException
                    // on a line with fewer than two fields.
                    AddOptionalTag("pDevTrib", arrFields, pDevTrib, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSCBSgIBSUFgDevTrib, "<gDevTrib>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSCBSgIBSUFgDevTrib, "<gDevTrib>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gDevTrib>");
                }
            }
        }

    }
}
