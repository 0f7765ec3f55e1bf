/*
 * Writes a <noPeriodo> element holding the required tpPer, dIni and dFim tags, taken from fields
 * 1, 2 and 3 of one separator-split record. Missing fields and other failures go to the engine as
 * errors tagged with ConhecimentoComplEntregaNoPeriodo.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplEntregaNoPeriodoCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplEntregaNoPeriodoCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based positions in the split record; field 0 is not read.
        /// </summary>
        private static readonly int tpPer = 1;
        private static readonly int dIni = 2;
        private static readonly int dFim = 3;

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] dt = Data.Split(Separator);

            // The tags are written in field order. A record with three fields (indices 0 to 2)
            // fails at dt[dFim] and is reported as Falta Campos.
            try
            {
                sb.Append("<noPeriodo>");
                // AddTag receives the record identifier and the parent element, the same pair that
                // the error reports below use.
                this.AddTag("tpPer", dt[tpPer], sb, c.ConhecimentoComplEntregaNoPeriodo, "<noPeriodo>");
                this.AddTag("dIni", dt[dIni], sb, c.ConhecimentoComplEntregaNoPeriodo, "<noPeriodo>");
                this.AddTag("dFim", dt[dFim], sb, c.ConhecimentoComplEntregaNoPeriodo, "<noPeriodo>");
                sb.Append("</noPeriodo>");
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplEntregaNoPeriodo, "<noPeriodo>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplEntregaNoPeriodo, "<noPeriodo>", "", "Problema não identificado", ex.Message));
            }
        }

        #endregion ITransformToXmlCommand Members
    }
}
