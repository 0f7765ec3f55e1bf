/*
 * Writes the optional origCalc, destCalc and xObs elements of the complement block from one
 * delimited line. It writes no wrapper tag of its own. The <compl> element is opened by
 * CTeComplHeaderCommand and closed by CTeComplFooterCommand.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplBodyCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line. A line needs at least seven fields, indexes 0 to
        /// 6, and positions 1 to 3 are not read here.
        /// </summary>
        static readonly int origCalc = 4;
        static readonly int destCalc = 5;
        static readonly int xObs = 6;

        public CTeComplBodyCommand(string data) 
            : base(data)
        {

        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                AddOptionalTag("origCalc", campos[origCalc], sb);
                AddOptionalTag("destCalc", campos[destCalc], sb);
                AddOptionalTag("xObs", campos[xObs], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                // A line split into only five fields writes origCalc, then fails at index 5. The
                // failure is recorded as "Falta Campos" under ConhecimentoCompl, and origCalc
                // stays in sb.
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
