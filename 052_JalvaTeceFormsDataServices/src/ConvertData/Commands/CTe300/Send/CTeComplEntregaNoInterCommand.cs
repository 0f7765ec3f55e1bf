/*
 * Writes a <noInter> element holding the required tpHor, hIni and hFim tags, taken from fields 1,
 * 2 and 3 of one separator-split record. Missing fields and other failures go to the engine as
 * errors tagged with ConhecimentoComplEntregaNoInter.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplEntregaNoInterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplEntregaNoInterCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based positions in the split record; field 0 is not read.
        /// </summary>
        private static readonly int tpHor = 1;
        private static readonly int hIni = 2;
        private static readonly int hFim = 3;

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] dt = Data.Split(Separator);

            // The tags are written in field order. A record with three fields (indices 0 to 2)
            // fails at dt[hFim] and is reported as Falta Campos.
            try
            {
                sb.Append("<noInter>");
                // AddTag receives the record identifier and the parent element, the same pair that
                // the error reports below use.
                this.AddTag("tpHor", dt[tpHor], sb, c.ConhecimentoComplEntregaNoInter, "<noInter>");
                this.AddTag("hIni", dt[hIni], sb, c.ConhecimentoComplEntregaNoInter, "<noInter>");
                this.AddTag("hFim", dt[hFim], sb, c.ConhecimentoComplEntregaNoInter, "<noInter>");
                sb.Append("</noInter>");
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplEntregaNoInter, "<noInter>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplEntregaNoInter, "<noInter>", "", "Problema não identificado", ex.Message));
            }
        }

        #endregion ITransformToXmlCommand Members
    }
}
