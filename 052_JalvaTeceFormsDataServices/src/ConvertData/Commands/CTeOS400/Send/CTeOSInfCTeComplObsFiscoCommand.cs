/*
 * Writes one ObsFisco element: field 1 becomes the xCampo attribute through AddAttributes and
 * field 2 the xTexto child through AddTag, with ConhecimentoComplObsFisco as the label for both.
 * An empty field 2 skips the whole element, so field 1 is read only when there is text.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSInfCTeComplObsFiscoCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        static readonly int xCampo = 1;
        static readonly int xTexto = 2;

        public CTeOSInfCTeComplObsFiscoCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            var head = Data.Split(Separator);
            try
            {
                // Index 2 is checked first; a line split into fewer than three parts throws here,
                // appends nothing and records 'Falta Campos'.
                if (!string.IsNullOrEmpty(head[xTexto]))
                {
                    AddAttributes("ObsFisco", "xCampo", head[xCampo], sb, ConhecimentoComplObsFisco);
                    AddTag("xTexto", head[xTexto], sb, ConhecimentoComplObsFisco, "<ObsFisco>");
                    sb.Append("</ObsFisco>");
                }
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoComplObsFisco, "<ObsFisco>", "", "Falta Campos", ioore.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoComplObsFisco, "<ObsFisco>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
