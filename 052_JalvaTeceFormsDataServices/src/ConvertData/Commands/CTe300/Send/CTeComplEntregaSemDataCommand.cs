/*
 * Writes a <semData> element holding only the required tpPer tag from field 1 of one
 * separator-split record. Failures go to the engine as errors tagged with
 * ConhecimentoComplEntregaSemData.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplEntregaSemDataCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplEntregaSemDataCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based position in the split record; field 0 is not read.
        /// </summary>
        private static readonly int tpPer = 1;

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] dt = Data.Split(Separator);

            // A record with only field 0 fails at dt[tpPer] and is reported as Falta Campos.
            try
            {
                sb.Append("<semData>");
                // AddTag receives the record identifier and the parent element, the same pair that
                // the error reports below use.
                this.AddTag("tpPer", dt[tpPer], sb, c.ConhecimentoComplEntregaSemData, "<semData>");
                sb.Append("</semData>");
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplEntregaSemData, "<semData>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplEntregaSemData, "<semData>", "", "Problema não identificado", ex.Message));
            }
        }

        #endregion ITransformToXmlCommand Members
    }
}
