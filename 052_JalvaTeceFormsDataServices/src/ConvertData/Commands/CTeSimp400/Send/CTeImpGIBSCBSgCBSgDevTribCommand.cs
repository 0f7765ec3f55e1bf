/*
 * Writes a complete gDevTrib group inside gCBS from the first data line. vDevTrib is required at
 * index 1, and pDevTrib is handed to AddOptionalTag. The end tag is appended in a finally, so the
 * group closes on every path that reaches the try.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Writes the gDevTrib group within gCBS; pDevTrib is optional and written after vDevTrib.
    /// </summary>
    public class CTeImpGIBSCBSgCBSgDevTribCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// The optional percentage sits after the required value in the line, at index 2, as in the
        /// XML.
        /// </summary>
        private static readonly int vDevTrib = 1, pDevTrib = 2;
        public CTeImpGIBSCBSgCBSgDevTribCommand(string data) : base(data)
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
                    // A line with only one field throws here, before pDevTrib is considered, and
                    // the Falta Campos error is logged.
                    AddTag("vDevTrib", splitted[vDevTrib], sb, ConhecimentoImpGIBSCBSgCBSgDevTrib, headerReference: "<gDevTrib>");

                    // AddOptionalTag receives the whole array and the index instead of
                    // splitted[2]. This call site therefore never indexes past the end, so a
                    // two-field line does not fail here.
                    AddOptionalTag(optionalPropertyName: "pDevTrib",
                                   splitted,
                                   optionalPropertyIndex: pDevTrib,
                                   sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgDevTrib, "<gDevTrib>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgDevTrib, "<gDevTrib>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.AppendLine("</gDevTrib>");
                }
            }
        }
    }
}
