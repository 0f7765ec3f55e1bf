/*
 * Writes the optional origCalc, destCalc and xObs tags from fields 4, 5 and 6 of one
 * separator-split record, with no enclosing element of its own. Its error reports name
 * ConhecimentoCompl and <compl> as the context.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplBodyCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplBodyCommand(string data)
                : base(data)
        {
        }

        /// <summary>
        /// Zero-based positions in the split record; fields 0 to 3 are not read here.
        /// </summary>
        private static readonly int origCalc = 4;
        private static readonly int destCalc = 5;
        private static readonly int xObs = 6;

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] dt = Data.Split(Separator);
            // Tags are appended one at a time. A record with six fields (indices 0 to 5) writes
            // origCalc and destCalc, then dt[6] throws, so xObs is missing and a Falta Campos
            // error is recorded.
            try
            {
                this.AddOptionalTag("origCalc", dt[origCalc], sb);
                this.AddOptionalTag("destCalc", dt[destCalc], sb);
                this.AddOptionalTag("xObs", dt[xObs], sb);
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
