/*
 * Opens an <infUnidCarga> element and writes its two required children, tpUnidCarga and
 * idUnidCarga, from positions 1 and 2 of the record. No closing tag is written on any path. Seal
 * elements follow, and CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand appends
 * "</infUnidCarga>", so this header must run before that footer.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int tpUnidCarga = 1;
        private static readonly int idUnidCarga = 2;

        public CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Written before the split and outside the try, so the opening tag exists even when
            // fields are missing, matching the footer that always closes it.
            sb.Append("<infUnidCarga>");
            string[] fields = this.Data.Split(new char[] { Separator });
            try
            {
                AddTag("tpUnidCarga", fields[tpUnidCarga], sb, fields[id], "<infUnidCarga>");
                AddTag("idUnidCarga", fields[idUnidCarga], sb, fields[id], "<infUnidCarga>");
            }
            catch (IndexOutOfRangeException e)
            {
                // Field 0 of the record identifies the source in the error report; Split
                // guarantees that element exists.
                Engine.CreateError(new TransformError(base.NumberLine, fields[id], "<infUnidCarga>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(base.NumberLine, fields[id], "<infUnidCarga>", "", "Problema não identificado", e.Message));
            }
        }

    }
}
