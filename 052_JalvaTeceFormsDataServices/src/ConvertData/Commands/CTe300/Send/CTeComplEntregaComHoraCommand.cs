/*
 * Writes a <comHora> element holding the required tpHor and hProg tags, taken from fields 1 and 2
 * of one separator-split record. Missing fields and other failures go to the engine as errors
 * tagged with ConhecimentoComplEntregaComHora.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplEntregaComHoraCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplEntregaComHoraCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based positions in the split record; field 0 is not read.
        /// </summary>
        private static readonly int tpHor = 1;
        private static readonly int hProg = 2;

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] dt = Data.Split(Separator);

            // A record with fewer than three fields stops at the first missing index and is
            // reported as Falta Campos.
            try
            {
                sb.Append("<comHora>");
                // AddTag receives the record identifier and the parent element, the same pair that
                // the error reports below use.
                this.AddTag("tpHor", dt[tpHor], sb, c.ConhecimentoComplEntregaComHora, "<comHora>");
                this.AddTag("hProg", dt[hProg], sb, c.ConhecimentoComplEntregaComHora, "<comHora>");
                sb.Append("</comHora>");
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplEntregaComHora, "<comHora>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplEntregaComHora, "<comHora>", "", "Problema não identificado", ex.Message));
            }
        }

        #endregion ITransformToXmlCommand Members
    }
}
