/*
 * Appends the optional xDest and xRota tags from fields 2 and 3 of a separator-split record, then
 * closes the <fluxo> element that CTeComplFluxoHeaderCommand opens. Errors are tagged with
 * ConhecimentoComplFluxo and <fluxo>.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplFluxoFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplFluxoFooterCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based positions in the split record; fields 0 and 1 are not read here.
        /// </summary>
        private static readonly int xDest = 2;
        private static readonly int xRota = 3;

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] dt = Data.Split(Separator);

            try
            {
                this.AddOptionalTag("xDest", dt[xDest], sb);
                this.AddOptionalTag("xRota", dt[xRota], sb);
                // This line is reached only when fields 2 and 3 both exist. A record with three
                // fields (indices 0 to 2) writes xDest, then goes to the Falta Campos branch.
                sb.Append("</fluxo>");
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplFluxo, "<fluxo>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplFluxo, "<fluxo>", "", "Problema não identificado", ex.Message));
            }
        }

        #endregion ITransformToXmlCommand Members
    }
}
