/*
 * Opens a <natCarga> element and, from the whole Data string, writes an optional xDime tag into
 * it. The element is left open for later tags and the footer command. Failures are reported to the
 * engine rather than thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormNatCargaHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly Int32 xDime = 1;

        public CTeInfCTeNormNatCargaHeaderCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append("<natCarga>");
            String[] fields = Data.Split(Separator);
            try
            {
                // xDime is the only field read. If the split gives one field, this index throws,
                // the error is recorded, and <natCarga> stays open and empty.
                AddOptionalTag("xDime", fields[xDime], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(
                    new TransformError(NumberLine, ConhecimentoAereoNatCarga, "<natCarga>", "", "Falta Campos",
                        e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(
                    new TransformError(NumberLine, ConhecimentoAereoNatCarga, "<natCarga>", "",
                        "Problema não identificado", e.Message));
            }
        }

        #endregion
    }
}
