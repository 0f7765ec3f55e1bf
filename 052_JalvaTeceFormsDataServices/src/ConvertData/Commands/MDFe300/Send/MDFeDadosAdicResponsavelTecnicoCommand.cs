using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag Contingencia
    /// </summary>
    public class MDFeDadosAdicResponsavelTecnicoCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes

        /// <summary>
        /// Posição chave no vetor
        /// </summary>
        private static readonly int chave = 1;

        /// <summary>
        /// Posição hashCSRT no vetor
        /// </summary>
        private static readonly int hashCSRT = 2;

        /// <summary>
        /// Posição tpEmis no vetor
        /// </summary>
        private static readonly int tpEmis = 3;

        #endregion Attributes

        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicResponsavelTecnicocommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicResponsavelTecnicoCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando Contingencia atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            // Fields 1, 2 and 3 are chave, hashCSRT and tpEmis, in that order.
            var dados = this.Data.Split(Separator);

            // Each line makes one Contingencia entry, opened before parsing so it can always be
            // closed.
            sb.Append("<Contingencia>");
            try
            {
                // The tags are written in order, so a short line keeps the earlier ones and drops
                // the rest; e.g. three fields give chave and hashCSRT but no tpEmis.
                this.AddTag("chave", dados[chave], sb, ResponsavelTecnico, "<RespTecContingencias>");
                this.AddTag("hashCSRT", dados[hashCSRT], sb, ResponsavelTecnico, "<RespTecContingencias>");
                this.AddTag("tpEmis", dados[tpEmis], sb, ResponsavelTecnico, "<RespTecContingencias>");
            }
            catch (IndexOutOfRangeException ioor)
            {
                Engine.CreateError(new TransformError(NumberLine, ResponsavelTecnico, "<RespTecContingencias>", string.Empty, @"Faltou campos necessários", ioor.Message));
            }
            catch (Exception exp)
            {
                Engine.CreateError(new TransformError(NumberLine, ResponsavelTecnico, "<RespTecContingencias>", string.Empty, @"Erro não identificado", exp.Message));
            }
            finally
            {
                // Closing in finally keeps each Contingencia balanced even when fields are
                // missing.
                sb.Append("</Contingencia>");
            }
        }
        #endregion Methods
    }
}
