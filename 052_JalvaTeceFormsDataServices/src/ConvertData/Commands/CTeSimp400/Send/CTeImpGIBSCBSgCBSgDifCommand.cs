/*
 * Writes a complete gDif group under gCBS from the first data line: pDif from field 1, then vDif
 * from field 2, each reported against ConhecimentoImpGIBSCBSgCBSgDif. The start tag is appended
 * before the try and the end tag in the finally, so the element is balanced even when a field is
 * missing.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgCBSgDifCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int pDif = 1, vDif = 2;
        public CTeImpGIBSCBSgCBSgDifCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var splitted = reader.ReadLine().Split(Separator);
                sb.Append("<gDif>");
                try
                {
                    AddTag("pDif", splitted[pDif], sb, ConhecimentoImpGIBSCBSgCBSgDif, headerReference: "<gDif>");
                    // If the line has only two fields, pDif is already written when this throws.
                    // The group then holds pDif alone, plus a Falta Campos error.
                    AddTag("vDif", splitted[vDif], sb, ConhecimentoImpGIBSCBSgCBSgDif, headerReference: "<gDif>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgDif, "<gDif>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgDif, "<gDif>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.AppendLine("</gDif>");
                }
            }
        }
    }
}
