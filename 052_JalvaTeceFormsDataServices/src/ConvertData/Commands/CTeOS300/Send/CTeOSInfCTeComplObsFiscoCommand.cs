/*
 * Writes one ObsFisco element from a record: field 1 goes to the xCampo attribute through
 * AddAttributes, field 2 goes to the xTexto child through AddTag, and the closing tag is appended
 * here. An empty field 2 skips the whole element, and a record with fewer than three fields is
 * reported to the engine before any output.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeComplObsFiscoCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        static readonly int xCampo = 1;
        static readonly int xTexto = 2;

        public CTeOSInfCTeComplObsFiscoCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var line = this.Data.Split(Separator);

            try
            {
                if (!String.IsNullOrEmpty(line[xTexto]))
                {
                    AddAttributes("ObsFisco", "xCampo", line[xCampo], sb, ConhecimentoComplObsFisco);
                    AddTag("xTexto", line[xTexto], sb, ConhecimentoComplObsFisco, "<ObsFisco>");
                    // If AddTag throws after AddAttributes has run, this closing tag is skipped
                    // and the catch reports the error under ConhecimentoComplObsFisco.
                    sb.Append("</ObsFisco>");
                }
            }
            catch (IndexOutOfRangeException ioex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoComplObsFisco, "<ObsFisco>", "", "Falta Campos", ioex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoComplObsFisco, "<ObsFisco>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
