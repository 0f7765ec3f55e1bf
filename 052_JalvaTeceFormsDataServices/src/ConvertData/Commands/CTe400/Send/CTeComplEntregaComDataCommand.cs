/*
 * Writes a <comData> element holding tpPer and dProg from one delimited line. Both values go
 * through AddTag, with ConhecimentoComplEntregaComData and the <comData> context passed in. The
 * element is one of the delivery-schedule parts that sit between the <Entrega> tags written by the
 * Entrega header and footer commands.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplEntregaComDataCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions 1 and 2 of the split line, so a line needs at least three fields.
        /// Position 0 is not read.
        /// </summary>
        static readonly int tpPer = 1;
        static readonly int dProg = 2;

        public CTeComplEntregaComDataCommand(string data)
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                sb.Append("<comData>");
                AddTag("tpPer", campos[tpPer], sb, ConhecimentoComplEntregaComData, "<comData>");
                AddTag("dProg", campos[dProg], sb, ConhecimentoComplEntregaComData, "<comData>");
                sb.Append("</comData>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A short line is recorded as "Falta Campos" on the engine and Execute returns
                // normally, so the conversion keeps going. Any other exception raised in the try,
                // including one from AddTag, becomes "Problema não identificado".
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaComData, 
                                                      "<comData>", "",
                                                      "Falta Campos",
                                                      ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplEntregaComData, 
                                                      "<comData>", "",
                                                      "Problema não identificado",
                                                      ex.Message));
            }
        }
        #endregion
    }
}
