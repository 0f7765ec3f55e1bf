/*
 * Opens an <infUnidTransp> element and writes its two required children, tpUnidTransp and
 * idUnidTransp, from positions 1 and 2 of the record. The element is left open on every path.
 * Nested seals and load units are written after it, and
 * CTeInfCTeNormInfDocInfUnidTranspFooterCommand appends the closing tag, so the header must run
 * before that footer.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfUnidTranspHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int tpUnidTransp = 1;
        private static readonly int idUnidTransp = 2;

        public CTeInfCTeNormInfDocInfUnidTranspHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Written before the split and outside the try, so the opening tag is present even
            // when fields are missing, matching the footer that always closes it.
            sb.Append("<infUnidTransp>");
            string[] fields = this.Data.Split(new char[] { Separator });
            try
            {
                AddTag("tpUnidTransp", fields[tpUnidTransp], sb, fields[id], "<infUnidTransp>");
                AddTag("idUnidTransp", fields[idUnidTransp], sb, fields[id], "<infUnidTransp>");
            }
            catch (IndexOutOfRangeException e)
            {
                // Field 0 of the record, not a fixed group constant, identifies the source in the
                // error report; Split guarantees that element exists.
                Engine.CreateError(new TransformError(base.NumberLine, fields[id], "<infUnidTransp>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(base.NumberLine, fields[id], "<infUnidTransp>", "", "Problema não identificado", e.Message));
            }
        }

    }
}
