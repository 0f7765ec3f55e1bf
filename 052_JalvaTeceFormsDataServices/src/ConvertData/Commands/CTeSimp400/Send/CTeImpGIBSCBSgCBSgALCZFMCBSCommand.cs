/*
 * Writes a complete gALCZFMCBS group: the start tag, then pAliqEfetRegCBS and vTribRegCBS from
 * fields 1 and 2 of the first data line, then the end tag. Both values are written inside one try.
 * A line that lacks field 2 therefore still gets pAliqEfetRegCBS written before the error is
 * logged, and the finally always closes the group.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgCBSgALCZFMCBSCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is not used.
        /// </summary>
        private static readonly int pAliqEfetRegCBS = 1, vTribRegCBS = 2;
        public CTeImpGIBSCBSgCBSgALCZFMCBSCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var splitted = reader.ReadLine().Split(Separator);
                sb.Append("<gALCZFMCBS>");
                try
                {                    
                    AddTag("pAliqEfetRegCBS", splitted[pAliqEfetRegCBS], sb, ConhecimentoImpGIBSCBSgCBSgALCZFMCBS, headerReference: "<gALCZFMCBS>");
                    // For a line split into two fields, splitted[2] throws here after the first
                    // tag has already been appended.
                    AddTag("vTribRegCBS", splitted[vTribRegCBS], sb, ConhecimentoImpGIBSCBSgCBSgALCZFMCBS, headerReference: "<gALCZFMCBS>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgALCZFMCBS, "<gALCZFMCBS>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgALCZFMCBS, "<gALCZFMCBS>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.AppendLine("</gALCZFMCBS>");
                }
            }
        }
    }
}
