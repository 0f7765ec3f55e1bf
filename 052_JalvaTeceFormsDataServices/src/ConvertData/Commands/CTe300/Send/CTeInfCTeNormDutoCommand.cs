/*
 * Produces a complete <duto> element from one record. The whole of Data is split on Separator;
 * field 1 feeds the optional vTar tag, and fields 2 and 3 feed the required dIni and dFim tags.
 * Errors are logged through Engine.CreateError, and finally always appends </duto>.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormDutoCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int vTar = 1;
        private static readonly int dIni = 2;
        private static readonly int dFim = 3;

        public CTeInfCTeNormDutoCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<duto>");
            // Unlike the aquav commands, this splits the whole Data string rather than only its
            // first line, so any line break stays inside the field values.
            string[] array = this.Data.Split(Separator);
            try
            {
                AddOptionalTag("vTar", array[vTar], sb);
                AddTag("dIni", array[dIni], sb, ConhecimentoDuto, "<duto>");
                AddTag("dFim", array[dFim], sb, ConhecimentoDuto, "<duto>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoDuto, "<duto>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoDuto, "<duto>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</duto>");
            }
        }
    }
}
