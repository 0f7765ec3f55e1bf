/*
 * Finishes the gCBS group that CTeImpGIBSCBSgCBSHeaderCommand opened. It writes vCBS from the
 * third field of its first data line, then appends the gCBS end tag. The end tag is written in a
 * finally block, so the group is still closed when the field is missing or AddTag throws. The
 * error goes to the engine instead.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgCBSFooterCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 1 of this line is skipped. A line with only two fields reaches the Falta Campos
        /// catch.
        /// </summary>
        private static readonly int vCBS = 2;
        public CTeImpGIBSCBSgCBSFooterCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var splitted = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("vCBS", splitted[vCBS], sb, ConhecimentoImpGIBSCBSgCBS, headerReference: "<gCBS>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBS, "<gCBS>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBS, "<gCBS>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.AppendLine("</gCBS>");
                }
            }
        }
    }
}
