/*
 * Writes a complete gRed group under gIBSMun from the first data line: pRedAliq at index 1, then
 * pAliqEfet at index 2. Errors are reported against ConhecimentoImpGIBSCBSgIBSMungRed. The end tag
 * is appended in the finally, so even a line with too few fields yields a closed gRed element
 * alongside the logged TransformError.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgIBSMungRedCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int pRedAliq = 1, pAliqEfet = 2;
        public CTeImpGIBSCBSgIBSMungRedCommand(string data) : base(data)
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
                    // For a three-field line, the second field becomes pRedAliq and the third
                    // pAliqEfet. A one-field line fails here before anything is written inside
                    // gRed.
                    AddTag("pRedAliq", splitted[pRedAliq], sb, ConhecimentoImpGIBSCBSgIBSMungRed, headerReference: "<gRed>");
                    AddTag("pAliqEfet", splitted[pAliqEfet], sb, ConhecimentoImpGIBSCBSgIBSMungRed, headerReference: "<gRed>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMungRed, "<gRed>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMungRed, "<gRed>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.AppendLine("</gRed>");
                }
            }
        }
    }
}
