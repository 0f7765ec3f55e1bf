/*
 * Writes a complete gDif group under gIBSMun: pDif from field index 1 and vDif from field index 2
 * of the first data line. The start tag is appended before the try and the end tag in the finally.
 * Because both values share one try, a missing field 2 leaves pDif in the output and logs Falta
 * Campos with the gDif header reference.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgIBSMungDifCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 0 of the line is not read.
        /// </summary>
        private static readonly int pDif = 1, vDif = 2;
        public CTeImpGIBSCBSgIBSMungDifCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // Only the first line of Data is used; any further lines are ignored.
                var splitted = reader.ReadLine().Split(Separator);
                sb.Append("<gDif>");
                try
                {
                    AddTag("pDif", splitted[pDif], sb, ConhecimentoImpGIBSCBSgIBSMungDif, headerReference: "<gDif>");
                    AddTag("vDif", splitted[vDif], sb, ConhecimentoImpGIBSCBSgIBSMungDif, headerReference: "<gDif>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMungDif, "<gDif>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMungDif, "<gDif>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.AppendLine("</gDif>");
                }
            }
        }
    }
}
