/*
 * Finishes the <fluxo> element. It writes optional xDest and xRota from fields 2 and 3 of one
 * delimited line, then the closing tag. CTeComplFluxoHeaderCommand opens the element and writes
 * xOrig, and any CTeComplFluxoPassCommand output written between the two stays inside <fluxo>.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplFluxoFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions 2 and 3. A line needs at least four fields, and positions 0 and 1
        /// are not read here.
        /// </summary>
        static readonly int xDest = 2;
        static readonly int xRota = 3;


        public CTeComplFluxoFooterCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                AddOptionalTag("xDest", campos[xDest], sb);
                AddOptionalTag("xRota", campos[xRota], sb);
                sb.Append("</fluxo>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // If a field is missing, the exception skips the closing append, and the failure
                // is logged as "Falta Campos" under ConhecimentoComplFluxo. Other exceptions are
                // logged as "Problema não identificado".
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplFluxo, 
                                                      "<fluxo>", "",
                                                      "Falta Campos",
                                                      ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplFluxo, 
                                                      "<fluxo>", "",
                                                      "Problema não identificado",
                                                      ex.Message));
            }
        }
        #endregion
    }
}
