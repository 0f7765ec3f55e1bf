/*
 * Writes a complete gRed group under gCBS, taking pRedAliq from field 1 and pAliqEfet from field 2
 * of the first data line. Tags go out in that index order. The end tag is appended in the finally,
 * so a missing field cannot leave gRed open. Failures are passed to Engine.CreateError with the
 * gRed header reference.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgCBSgRedCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int pRedAliq = 1, pAliqEfet = 2;
        public CTeImpGIBSCBSgCBSgRedCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var splitted = reader.ReadLine().Split(Separator);
                sb.Append("<gRed>");
                try
                {
                    AddTag("pRedAliq", splitted[pRedAliq], sb, ConhecimentoImpGIBSCBSgCBSgRed, headerReference: "<gRed>");
                    // With three fields both tags are written. With only two, this access throws
                    // after pRedAliq has already been appended.
                    AddTag("pAliqEfet", splitted[pAliqEfet], sb, ConhecimentoImpGIBSCBSgCBSgRed, headerReference: "<gRed>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgRed, "<gRed>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgRed, "<gRed>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.AppendLine("</gRed>");
                }
            }
        }
    }
}
