/*
 * Writes one ObsCont element, with field 1 as its xCampo attribute and field 2 as the xTexto
 * child, via AddAttributes and AddTag. When field 2 is empty, the line produces nothing, and field
 * 1 is never read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSInfCTeComplObsContCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        static readonly int xCampo = 1;
        static readonly int xTexto = 2;
        public CTeOSInfCTeComplObsContCommand(string data) : base(data)
        {
            
        }

        public void Execute( StringBuilder sb)
        {
            var head = Data.Split(Separator);
            try
            {
                // A line with fewer than three fields throws here before any output, so nothing is
                // appended and a 'Falta Campos' error is recorded.
                if (!string.IsNullOrEmpty(head[xTexto]))
                {
                    AddAttributes("ObsCont", "xCampo",head[xCampo], sb, ConhecimentoComplObsCont);
                    AddTag("xTexto", head[xTexto],sb, ConhecimentoComplObsCont, "<ObsCont>");
                    sb.Append("</ObsCont>");
                }
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoComplObsCont, "<ObsCont>", "", "Falta Campos", ioore.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoComplObsCont, "<ObsCont>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
