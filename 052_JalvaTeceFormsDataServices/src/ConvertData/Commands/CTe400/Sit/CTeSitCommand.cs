/*
 * Writes the body of a status query. The required access key goes into a cte tag, and tpConsulta
 * is added only when the line has a third field. It runs between CTeSitHeaderCommand, which opens
 * <consulta>, and CTeSitFooterCommand, which closes it.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Sit
{
    public class CTeSitCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line. Field 1 is required and field 2 is optional.
        /// </summary>
        int _chaveAcesso = 1;
        int _tpConsulta = 2;

        public CTeSitCommand(string data) 
            : base(data)
        {

        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                // An empty key is turned into an IndexOutOfRangeException, so it is reported the
                // same way as a missing field: "Faltou campos necessários" under
                // ConhecimentoDataSit.
                if (String.IsNullOrEmpty(campos[_chaveAcesso]))
                    throw new IndexOutOfRangeException("O índice estava fora dos limites da matriz.");

                AddTag("cte", campos[_chaveAcesso], sb, ConhecimentoDataSit, "<consulta>");

                // Index 2 exists only when the split gives three or more fields. A two-field line
                // therefore writes just the cte tag and raises no error.
                if(campos.Length > 2)
                    AddOptionalTag("tpConsulta", campos[_tpConsulta], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoDataSit, "<consulta>", "",
                                                      "Faltou campos necessários",
                                                      ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoDataSit, "<consulta>", "",
                                                      "Erro não identificado",
                                                      ex.Message));
            }
        }
        #endregion
    }
}
