/*
 * Writes a complete <pass> element holding the optional xPass tag from field 1 of a
 * separator-split record. Missing fields and other failures go to the engine as errors tagged with
 * ConhecimentoComplFluxoPass.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplFluxoPassCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeComplFluxoPassCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based position in the split record; field 0 is not read.
        /// </summary>
        private static readonly int xPass = 1;

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] dt = Data.Split(Separator);
            // A record with only field 0 fails at dt[xPass] after <pass> has been appended, and it
            // is reported as Falta Campos.
            try
            {
                sb.Append("<pass>");
                this.AddOptionalTag("xPass", dt[xPass], sb);
                sb.Append("</pass>");
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplFluxoPass, "<pass>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoComplFluxoPass, "<pass>", "", "Problema não identificado", ex.Message));
            }
        }

        #endregion ITransformToXmlCommand Members
    }
}
