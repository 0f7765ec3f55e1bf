/*
 * Writes a gTribRegular element with eight required fields taken from indices 1 to 8 of the first
 * data line, split on Separator. The values are passed to AddTag one after another in the order of
 * the constants. A failing field stops the rest and is reported through Engine.CreateError, and
 * the finally block always appends the closing tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgTribRegularCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions 1 to 8 match the order in which the tags are written. Changing one constant
        /// changes which input field feeds that tag, but not the order of tags in the output.
        /// </summary>
        private static readonly int CSTReg = 1;
        private static readonly int cClassTribReg = 2;
        private static readonly int pAliqEfetRegIBSUF = 3;
        private static readonly int vTribRegIBSUF = 4;
        private static readonly int pAliqEfetRegIBSMun = 5;
        private static readonly int vTribRegIBSMun = 6;
        private static readonly int pAliqEfetRegCBS = 7;
        private static readonly int vTribRegCBS = 8;

        public CTeImpGIBSCBSgTribRegularCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(this.Data))
            {
                string[] values = stringReader.ReadLine().Split(Separator);
                sb.Append("<gTribRegular>");

                try
                {
                    // The line needs at least 9 fields (indices 0 to 8). A line of 8 fields fails
                    // at vTribRegCBS after the seven earlier fields were already handed to AddTag,
                    // and their output stays in sb.
                    AddTag("CSTReg", values[CSTReg], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("cClassTribReg", values[cClassTribReg], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("pAliqEfetRegIBSUF", values[pAliqEfetRegIBSUF], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("vTribRegIBSUF", values[vTribRegIBSUF], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("pAliqEfetRegIBSMun", values[pAliqEfetRegIBSMun], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("vTribRegIBSMun", values[vTribRegIBSMun], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("pAliqEfetRegCBS", values[pAliqEfetRegCBS], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("vTribRegCBS", values[vTribRegCBS], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");

                }
                catch (IndexOutOfRangeException i)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>", "", "Falta Campos", i.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    // Closes the element after success or after either handler, so sb never holds
                    // an unmatched gTribRegular opening tag from this method.
                    sb.AppendLine("</gTribRegular>");
                }
            }
        }
    }
}
