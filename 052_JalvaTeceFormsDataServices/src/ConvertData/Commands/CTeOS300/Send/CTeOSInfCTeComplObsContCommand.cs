/*
 * Writes one ObsCont element, with field 1 as its xCampo attribute and field 2 as the xTexto
 * child, and closes it here. An empty field 2 skips the element entirely; a record with fewer than
 * three fields is reported to the engine as missing fields before anything is appended.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeComplObsContCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        static readonly int xCampo = 1;
        static readonly int xTexto = 2;

        public CTeOSInfCTeComplObsContCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var line = this.Data.Split(Separator);

            try
            {
                // Because field 2 is checked first, an empty text never opens the element; for
                // example, [id, "A", ""] writes nothing.
                if (!String.IsNullOrEmpty(line[xTexto]))
                {
                    AddAttributes("ObsCont", "xCampo", line[xCampo], sb, ConhecimentoComplObsCont);
                    AddTag("xTexto", line[xTexto], sb, ConhecimentoComplObsCont, "<ObsCont>");
                    sb.Append("</ObsCont>");                    
                }
            }
            catch (IndexOutOfRangeException ioex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoComplObsCont, "<ObsCont>", "", "Falta Campos", ioex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoComplObsCont, "<ObsCont>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
