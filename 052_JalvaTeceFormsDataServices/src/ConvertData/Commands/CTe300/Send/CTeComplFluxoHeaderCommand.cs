/*
 * Opens the <fluxo> element and writes the optional xOrig tag from field 1 of a separator-split
 * record. The element is left open for CTeComplFluxoFooterCommand to close.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplFluxoHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplFluxoHeaderCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based position in the split record; field 0 is not read.
        /// </summary>
        private static readonly int xOrig = 1;
        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] dt = Data.Split(Separator);
            try
            {
                // The opening tag is appended before dt[xOrig] is read, so it is already in sb
                // when a record with only field 0 throws.
                sb.Append("<fluxo>");
                this.AddOptionalTag("xOrig", dt[xOrig], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                // Errors here use the ConhecimentoCompl identifier and the <compl> context, while
                // the footer command uses ConhecimentoComplFluxo and <fluxo>.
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
