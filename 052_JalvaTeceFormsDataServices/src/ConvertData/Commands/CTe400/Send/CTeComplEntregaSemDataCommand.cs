/*
 * Writes a <semData> element containing only tpPer, taken from field 1 of one delimited line
 * through AddTag, with ConhecimentoComplEntregaSemData and the <semData> context. It is the date
 * variant that carries a period type and no date, and it is written inside the <Entrega> wrapper
 * handled by separate commands.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplEntregaSemDataCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Only position 1 is read, so any line of two or more fields is enough.
        /// </summary>
        static readonly int tpPer = 1;

        public CTeComplEntregaSemDataCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                sb.Append("<semData>");
                AddTag("tpPer", campos[tpPer], sb, ConhecimentoComplEntregaSemData, "<semData>");
                sb.Append("</semData>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A line with no separator splits into a single field, so reading index 1 fails.
                // This is recorded as "Falta Campos", and other failures are recorded as "Problema
                // não identificado".
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaSemData,
                                                      "<semData>", "",
                                                      "Falta Campos",
                                                      ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaSemData,
                                                      "<semData>", "",
                                                      "Problema não identificado",
                                                      ex.Message));
            }
        }
        #endregion
    }
}
