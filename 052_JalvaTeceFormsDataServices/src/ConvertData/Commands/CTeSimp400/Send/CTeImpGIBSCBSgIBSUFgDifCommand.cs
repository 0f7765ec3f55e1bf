/*
 * Builds a gDif element with two required fields, pDif at index 1 and vDif at index 2 of the first
 * data line split on Separator. Each value is handed to AddTag in that order. Failures are
 * reported through Engine.CreateError, and the closing tag is appended in finally.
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
    public class CTeImpGIBSCBSgIBSUFgDifCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int pDif = 1;
        private static readonly int vDif = 2;

        public CTeImpGIBSCBSgIBSUFgDifCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(this.Data))
            {
                string[] values = stringReader.ReadLine().Split(Separator);
                sb.Append("<gDif>");

                try
                {
                    AddTag("pDif", values[pDif], sb, ConhecimentoImpGIBSCBSgIBSUFgDif, "<gDif>");
                    // If the line splits into only two fields (indices 0 and 1), pDif has already
                    // been passed to AddTag when values[2] throws IndexOutOfRangeException, so the
                    // element ends up with pDif but not vDif before its closing tag.
                    AddTag("vDif", values[vDif], sb, ConhecimentoImpGIBSCBSgIBSUFgDif, "<gDif>");

                }
                catch (IndexOutOfRangeException i)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgDif, "<gDif>", "", "Falta Campos", i.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgDif, "<gDif>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.AppendLine("</gDif>");
                }
            }
        }
    }
}
