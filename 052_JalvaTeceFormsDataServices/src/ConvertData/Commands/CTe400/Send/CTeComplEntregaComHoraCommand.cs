/*
 * Writes a <comHora> element holding tpHor and hProg from one delimited line. Both go through
 * AddTag, with ConhecimentoComplEntregaComHora and the <comHora> context. It is the time
 * counterpart of the <comData> command and is written between the <Entrega> tags opened and closed
 * by separate header and footer commands.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplEntregaComHoraCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions 1 and 2 in the split line, so a line needs three fields or more.
        /// Position 0 is ignored.
        /// </summary>
        static readonly int tpHor = 1;
        static readonly int hProg = 2;

        public CTeComplEntregaComHoraCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                sb.Append("<comHora>");
                AddTag("tpHor", campos[tpHor], sb, ConhecimentoComplEntregaComHora, "<comHora>");
                AddTag("hProg", campos[hProg], sb, ConhecimentoComplEntregaComHora, "<comHora>");
                sb.Append("</comHora>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // With only two fields, tpHor is written and reading hProg fails at index 2. This
                // is recorded as "Falta Campos" instead of being thrown, and any other failure is
                // recorded as "Problema não identificado".
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaComHora, 
                                                      "<comHora>", "",
                                                      "Falta Campos",
                                                      ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaComHora, 
                                                      "<comHora>", "",
                                                      "Problema não identificado",
                                                      ex.Message));
            }
        }
        #endregion
    }
}
