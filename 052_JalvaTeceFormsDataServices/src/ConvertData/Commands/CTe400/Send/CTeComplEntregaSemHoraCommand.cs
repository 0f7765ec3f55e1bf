/*
 * Writes a <semHora> element containing only tpHor, taken from field 1 of one delimited line
 * through AddTag, with ConhecimentoComplEntregaSemHora and the <semHora> context. It is the time
 * variant that carries a time type and no time value, and it is written inside the <Entrega>
 * wrapper handled by separate commands.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplEntregaSemHoraCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Only position 1 is used, so a line needs just two fields.
        /// </summary>
        static readonly int tpHor = 1;
        
        public CTeComplEntregaSemHoraCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                sb.Append("<semHora>");
                AddTag("tpHor", campos[tpHor], sb, ConhecimentoComplEntregaSemHora, "<semHora>");
                sb.Append("</semHora>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A single-field line fails at index 1 and is logged as "Falta Campos". Any other
                // exception is logged as "Problema não identificado", and neither one is rethrown.
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaSemHora, 
                                                      "<semHora>", "",
                                                      "Falta Campos",
                                                      ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaSemHora, 
                                                      "<semHora>", "",
                                                      "Problema não identificado",
                                                      ex.Message));
            }
        }
        #endregion
    }
}
