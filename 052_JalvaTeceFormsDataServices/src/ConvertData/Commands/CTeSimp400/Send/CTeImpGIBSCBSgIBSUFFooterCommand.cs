/*
 * Finishes the gIBSUF group. It writes vIBSUF from field index 2 of its first data line and
 * appends the gIBSUF end tag in the finally, so the element closes even if the value is missing.
 * No start tag is written here, so a command that opens gIBSUF must run before this one.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgIBSUFFooterCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 1 is not read. A line with two fields throws on splitted[2] and is logged as Falta
        /// Campos.
        /// </summary>
        private static readonly int vIBSUF = 2;
        public CTeImpGIBSCBSgIBSUFFooterCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var splitted = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("vIBSUF", splitted[vIBSUF], sb, ConhecimentoImpGIBSCBSgIBSUF, headerReference: "<gIBSUF>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUF, "<gIBSUF>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUF, "<gIBSUF>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.AppendLine("</gIBSUF>");
                }
            }
        }
    }
}
