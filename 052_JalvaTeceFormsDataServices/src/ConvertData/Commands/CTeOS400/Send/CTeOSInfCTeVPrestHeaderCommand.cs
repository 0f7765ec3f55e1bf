/*
 * Opens the vPrest element and writes vTPrest and vRec from columns 1 and 2 of the data line as
 * required tags under the ConhecimentoVPrest section. The element stays open here, and the vPrest
 * footer command appends the end tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeVPrestHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeVPrestHeaderCommand(String data) : base(data)
        {

        }

        private static readonly int vTPrest = 1;
        private static readonly int vRec = 2;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);
            try
            {
                sb.Append("<vPrest>");
                AddTag("vTPrest", columns[vTPrest], sb, ConhecimentoVPrest, "<vPrest>");
                AddTag("vRec", columns[vRec], sb, ConhecimentoVPrest, "<vPrest>");
            }
            catch (IndexOutOfRangeException e)
            {
                // No finally closes the element in this command, so a short line still leaves
                // <vPrest> open in the builder. Balance then depends on the footer command running
                // later.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoVPrest, "<vPrest>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoVPrest, "<vPrest>", "", "Problema não identificado", e.Message));
            }
        }

    }
}
