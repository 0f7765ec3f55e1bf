/*
 * Builds the enderEmit address element from one line, with fields 1 to 9 mapped to address tags in
 * a fixed order. xCpl, CEP and fone go through AddOptionalTag, which gets no section or parent
 * context. The rest go through AddTag with ConhecimentoEmitEnderEmit and "<enderEmit>". The
 * opening tag is written before the split and the closing tag in finally, so the element is
 * balanced even when fields are missing, and errors are reported through Engine.CreateError with
 * NumberLine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeEmitEnderEmitCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Indexes 1 to 9 of the split line; a complete line has at least ten fields, and index 0
        /// is not read.
        /// </summary>
        private static readonly int xLgr = 1;
        private static readonly int nro = 2;
        private static readonly int xCpl = 3;
        private static readonly int xBairro = 4;
        private static readonly int cMun = 5;
        private static readonly int xMun = 6;
        private static readonly int CEP = 7;
        private static readonly int UF = 8;
        private static readonly int fone = 9;

        public CTeOSInfCTeEmitEnderEmitCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<enderEmit>");

            var field = Data.Split(Separator);
            try
            {
                // Tags are written in order and each one is appended at once. A line with indices
                // 0 to 4 writes xLgr, nro, xCpl and xBairro, then field[5] throws, and only the
                // closing tag follows.
                AddTag("xLgr", field[xLgr], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                AddTag("nro", field[nro], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                // Called with only the tag, value and builder, unlike AddTag.
                AddOptionalTag("xCpl", field[xCpl], sb);
                AddTag("xBairro", field[xBairro], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                AddTag("cMun", field[cMun], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                AddTag("xMun", field[xMun], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                AddOptionalTag("CEP", field[CEP], sb);
                AddTag("UF", field[UF], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                AddOptionalTag("fone", field[fone], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmitEnderEmit, "<enderEmit>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmitEnderEmit, "<enderEmit>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Runs after either catch, so a partly filled enderEmit is still closed.
                sb.Append("</enderEmit>");
            }
        }
    }
}
