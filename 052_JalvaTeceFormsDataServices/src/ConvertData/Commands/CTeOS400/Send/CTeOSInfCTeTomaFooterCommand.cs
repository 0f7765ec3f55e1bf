/*
 * Finishes the toma element opened by the toma header command: it writes an optional email tag
 * from column 6, then the end tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeTomaFooterCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeTomaFooterCommand(String data) : base(data)
        {

        }
        private static readonly int email = 6;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);
            try
            {
                AddOptionalTag("email", columns[email], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<toma>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<toma>", "", "Problema não identificado", e.Message));
            }
            // The end tag follows the try block rather than a finally. Both catches swallow their
            // exceptions, so </toma> is still appended after a short line. Only an exception from
            // the split or from CreateError would skip it.
            sb.Append("</toma>");
        }
    }
}
