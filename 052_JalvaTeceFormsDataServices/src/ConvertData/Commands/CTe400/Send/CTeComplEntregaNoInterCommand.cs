/*
 * Writes a <noInter> element holding tpHor, hIni and hFim from one delimited line, so the start
 * and end times come from adjacent fields. Each value goes through AddTag, with
 * ConhecimentoComplEntregaNoInter and the <noInter> context. Like the other delivery-schedule
 * commands, it writes only its own element, inside the <Entrega> tags handled by separate
 * commands.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplEntregaNoInterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions 1 to 3 of the split line, so a line needs at least four fields.
        /// Position 0 is not read.
        /// </summary>
        static readonly int tpHor = 1;
        static readonly int hIni = 2;
        static readonly int hFim = 3;

        public CTeComplEntregaNoInterCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                sb.Append("<noInter>");
                AddTag("tpHor", campos[tpHor], sb, ConhecimentoComplEntregaNoInter, "<noInter>");
                AddTag("hIni", campos[hIni], sb, ConhecimentoComplEntregaNoInter, "<noInter>");
                AddTag("hFim", campos[hFim], sb, ConhecimentoComplEntregaNoInter, "<noInter>");
                sb.Append("</noInter>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A line of three fields writes tpHor and hIni, then fails at index 3. The engine
                // records "Falta Campos" and Execute returns without throwing. Other exceptions
                // are recorded as "Problema não identificado".
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaNoInter, 
                                                      "<noInter>", "",
                                                      "Falta Campos",
                                                      ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaNoInter, 
                                                      "<noInter>", "",
                                                      "Problema não identificado",
                                                      ex.Message));
            }
        }
        #endregion
    }
}
