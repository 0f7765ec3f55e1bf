/*
 * Opens the <compl> element and writes the optional xCaracAd, xCaracSer and xEmi tags from fields
 * 1 to 3 of a separator-split record. The element is left open for CTeComplFooterCommand to close.
 * Failures go to the engine tagged with ConhecimentoCompl.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplHeaderCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based positions in the split record; field 0 is not read.
        /// </summary>
        private static readonly int xCaracAd = 1;
        private static readonly int xCaracSer = 2;
        private static readonly int xEmi = 3;

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] dt = Data.Split(Separator);
            // Tags are appended in field order. A record with three fields (indices 0 to 2) writes
            // xCaracAd and xCaracSer, then dt[xEmi] throws and the error is Falta Campos.
            try
            {
                sb.Append("<compl>");
                this.AddOptionalTag("xCaracAd", dt[xCaracAd], sb);
                this.AddOptionalTag("xCaracSer", dt[xCaracSer], sb);
                this.AddOptionalTag("xEmi", dt[xEmi], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoCompl, "<compl>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoCompl, "<compl>", "", "Problema não identificado", ex.Message));
            }
        }

        #endregion ITransformToXmlCommand Members
    }
}
