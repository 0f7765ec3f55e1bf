/*
 * Writes the body of a situation query: the access key from field 1 as a cte tag, and tpConsulta
 * from field 2 when the line has a third field. CTeSitHeaderCommand opens "<consulta>" and
 * CTeSitFooterCommand closes it. Errors are logged through Engine.CreateError and not rethrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Sit
{
    /// <summary>
    /// Classe responsável por ler as linhas do SPED e transformar o Conhecimento em Consultar SITUAÇÃO do Conhecimento
    /// </summary>
    public class CTeSitCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Instance field, unlike the static readonly indexes of the other commands; it is the
        /// second element of the split line.
        /// </summary>
        int _chaveAcesso = 1;
        /// <summary>
        /// Third element of the split line, read only when present.
        /// </summary>
        int _tpConsulta = 2;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeSitCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Define a ordem da criação do XML
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            // Split keeps empty entries, so an empty key still sits at index 1 and reaches the
            // check below.
            string[] values = this.Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // An empty key is treated like a missing field: the thrown
                // IndexOutOfRangeException goes to the same catch and message.
                if (string.IsNullOrEmpty(values[this._chaveAcesso]))
                    throw new IndexOutOfRangeException("O índice estava fora dos limites da matriz.");
              // The group code and the "<consulta>" parent tag are passed to AddTag.
              AddTag("cte", values[this._chaveAcesso], sb, ConhecimentoDataSit, "<consulta>");
                // With two elements, for example the record code and the key, tpConsulta is
                // skipped. With three or more, index 2 exists and is written.
                if (values.Length > 2)
                {
                    AddOptionalTag("tpConsulta", values[this._tpConsulta], sb);
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Both a missing field and an empty key are reported as "Faltou campos
                // necessários".
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoDataSit, "<consulta>", string.Empty, "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                // Any other failure is logged with the generic message.
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoDataSit, "<consulta>", string.Empty, "Erro não identificado", ex.Message));
            }
        }
    }
}
