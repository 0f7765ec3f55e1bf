/*
 * Opens the <fluxo> element and writes optional xOrig from field 1 of one delimited line, then
 * leaves the element open. CTeComplFluxoFooterCommand closes it after writing xDest and xRota. Its
 * errors are reported under ConhecimentoCompl with the "<compl>" context, not a fluxo code.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplFluxoHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Only position 1 is read, so two fields are enough.
        /// </summary>
        static readonly int xOrig = 1;

        public CTeComplFluxoHeaderCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                sb.Append("<fluxo>");
                AddOptionalTag("xOrig", campos[xOrig], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                // The opening <fluxo> tag is appended before the index is read, so it is already
                // in sb when a short line is logged as "Falta Campos".
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoCompl, "<compl>", "",
                                                      "Falta Campos",
                                                      ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoCompl, "<compl>", "",
                                                      "Problema não identificado",
                                                      ex.Message));
            }
        }
        #endregion
    }
}
