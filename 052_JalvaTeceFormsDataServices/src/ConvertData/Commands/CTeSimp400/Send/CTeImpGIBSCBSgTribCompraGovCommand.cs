/*
 * Writes a gTribCompraGov element with six required fields read from indices 1 to 6 of the first
 * data line, split on Separator, in declaration order. Each value goes through AddTag with this
 * group's constant and parent tag. Errors go to Engine.CreateError, and finally closes the
 * element. Unlike gIBSUF, gDif and gRed, the opening tag is written with AppendLine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Security.Principal;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgTribCompraGovCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int pAliqIBSUF = 1;
        private static readonly int vTribIBSUF = 2;
        private static readonly int pAliqIBSMun = 3;
        private static readonly int vTribIBSMun = 4;
        private static readonly int pAliqCBS = 5;
        private static readonly int vTribCBS = 6;

        public CTeImpGIBSCBSgTribCompraGovCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(this.Data))
            {
                string[] values = stringReader.ReadLine().Split(Separator);
                // AppendLine places a line break right after the opening tag.
                sb.AppendLine("<gTribCompraGov>");

                try
                {
                    // Fields are handed over in fixed order. Take a line of length 5 (indices 0 to
                    // 4): pAliqIBSUF through vTribIBSMun reach AddTag, then values[5] throws and
                    // pAliqCBS and vTribCBS are absent from the element.
                    AddTag("pAliqIBSUF", values[pAliqIBSUF], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("vTribIBSUF", values[vTribIBSUF], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("pAliqIBSMun", values[pAliqIBSMun], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("vTribIBSMun", values[vTribIBSMun], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("pAliqCBS", values[pAliqCBS], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("vTribCBS", values[vTribCBS], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");

                }
                catch (IndexOutOfRangeException i)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>", "", "Falta Campos", i.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    // Runs after either handler too, so a short line still yields a closed
                    // element, followed by a line break.
                    sb.AppendLine("</gTribCompraGov>");
                }
            }
        }
    }
}
