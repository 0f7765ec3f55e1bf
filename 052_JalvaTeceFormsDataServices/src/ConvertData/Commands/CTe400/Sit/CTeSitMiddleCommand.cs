/*
 * Writes the tpAmb tag of a status query from field 1 of one delimited line, through AddTag with
 * ConhecimentoDataSitTpAmb and the <consulta> context. It adds no wrapper, so it belongs inside
 * the <consulta> element opened by CTeSitHeaderCommand.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Sit
{
    public class CTeSitMiddleCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position 1 of the split line, so a line needs at least two fields.
        /// </summary>
        int _tpAmb = 1;

        public CTeSitMiddleCommand(string data) 
            : base(data) {}

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);

            try
            {
                AddTag("tpAmb", campos[_tpAmb], sb, ConhecimentoDataSitTpAmb,
                       "<consulta>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A single-field line fails here and is recorded as "Faltou campos necessários".
                // Any other exception is recorded as "Erro não identificado", and Execute returns
                // normally in both cases.
                Engine.CreateError(new TransformError(NumberLine,
                                                ConhecimentoDataSitTpAmb, "<consulta>", "",
                                                "Faltou campos necessários",
                                                ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                ConhecimentoDataSitTpAmb, "<consulta>", "",
                                                "Erro não identificado",
                                                ex.Message));
            }
        }
        #endregion
    }
}
