/*
 * Writes a complete gDevTrib group inside gIBSMun. It matches the gCBS version but reports against
 * ConhecimentoImpGIBSCBSgIBSMungDevTrib. vDevTrib comes from field index 1, and pDevTrib is left
 * to AddOptionalTag. The end tag is appended in the finally, so the group is closed on every path
 * through the try.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgIBSMungDevTribCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// The optional pDevTrib at index 2 follows the required vDevTrib in the line, and in the
        /// XML.
        /// </summary>
        private static readonly int vDevTrib = 1, pDevTrib = 2;
        public CTeImpGIBSCBSgIBSMungDevTribCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var splitted = reader.ReadLine().Split(Separator);
                sb.Append("<gDevTrib>");
                try
                {
                    // A one-field line throws here, so neither value is written and the group is
                    // emitted with only its start and end tags.
                    AddTag("vDevTrib", splitted[vDevTrib], sb, ConhecimentoImpGIBSCBSgIBSMungDevTrib, headerReference: "<gDevTrib>");

                    // Only the array and the index are passed, so a line without field 2 causes no
                    // indexing at this call.
                    AddOptionalTag(optionalPropertyName: "pDevTrib",
                                   splitted,
                                   optionalPropertyIndex: pDevTrib,
                                   sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMungDevTrib, "<gDevTrib>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMungDevTrib, "<gDevTrib>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.AppendLine("</gDevTrib>");
                }
            }
        }
    }
}
