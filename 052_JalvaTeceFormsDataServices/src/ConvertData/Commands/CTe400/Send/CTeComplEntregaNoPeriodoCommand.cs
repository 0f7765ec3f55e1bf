/*
 * Writes a <noPeriodo> element holding tpPer, dIni and dFim from one delimited line, so the start
 * and end dates are read from adjacent fields. Each value is passed to AddTag with
 * ConhecimentoComplEntregaNoPeriodo and the <noPeriodo> context. It writes only its own element,
 * and the surrounding <Entrega> tags come from separate header and footer commands.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplEntregaNoPeriodoCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions 1 to 3 in the split line, so at least four fields are needed.
        /// Position 0 is not read.
        /// </summary>
        static readonly int tpPer = 1;
        static readonly int dIni = 2;
        static readonly int dFim = 3;

        public CTeComplEntregaNoPeriodoCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                sb.Append("<noPeriodo>");
                AddTag("tpPer", campos[tpPer], sb, ConhecimentoComplEntregaNoPeriodo, "<noPeriodo>");
                AddTag("dIni", campos[dIni], sb, ConhecimentoComplEntregaNoPeriodo, "<noPeriodo>");
                AddTag("dFim", campos[dFim], sb, ConhecimentoComplEntregaNoPeriodo, "<noPeriodo>");
                sb.Append("</noPeriodo>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // With three fields, tpPer and dIni are already in sb when index 3 fails. The
                // error is logged as "Falta Campos" on the engine rather than propagated, and any
                // other exception is logged as "Problema não identificado".
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaNoPeriodo, 
                                                      "<noPeriodo>", "",
                                                      "Falta Campos",
                                                      ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaNoPeriodo, 
                                                      "<noPeriodo>", "",
                                                      "Problema não identificado",
                                                      ex.Message));
            }
        }
        #endregion
    }
}
